using UnityEngine;

/// <summary>
/// The hostage runs to Target once enough kills have been reported. Its death triggers the
/// game-over screen 2 s later.
/// </summary>
public class Hostage : MonoBehaviour
{

    private UnityEngine.AI.NavMeshAgent agent;
    //The target that the hostage is going to. 
    public Transform Target;
    public Transform Player;
    Animator anim;
    private bool isDead;

    public int RescueAfterKillEnemies = 2;

    //The game manager
    GP_manager gpManager;
    //This string is used only for behavior selction
    private string behavior = "default";


    //Distance from player to hostage
    float playerDistance;
    float TargetDistance;

    //Count total enemies kill
    private int KillEnemies;



    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        anim = GetComponent<Animator>();
        // The flag is read when the game-over call runs, since GP_manager.Start may set it after
        // this Start. Without it, ShowWindowGameover does nothing.
        gpManager = GameObject.Find("GP_Manager").GetComponent<GP_manager>();
        anim.SetLayerWeight(1, 1.0f);
    }

    void Update()
    {
        if (isDead) return;


        playerDistance = Vector3.Distance(Player.position, transform.position);
           TargetDistance = Vector3.Distance(Target.position, transform.position);

        // Being within 1 m overrides any pending behaviour with arrival.
        if (TargetDistance <= 1f)
        {
            behavior = "ReachToTargetPosition";
        }
       

        switch (behavior)
        {

            /*Default behaviour*/
            case "default":

                break;

            /*Fredom behaviour*/
            case "Fredom":
            
                // The destination is set once, then the behaviour returns to default so it is not
                // reassigned every frame.
                agent.destination = Target.position;
                //To run towards the target.
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Run"))
                    anim.Play("Run");

                behavior = "default";


                break;

            /*ReachToTargetPosition*/
            case "ReachToTargetPosition":

                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
                    anim.Play("Idle");
                behavior = "default";
                agent.Stop();


                break;
        }
    }



    public void Rescue_hostage()
    {
        KillEnemies++;
        // Each call counts one kill. With the default of 2, the second call frees the hostage.
        if (KillEnemies >= RescueAfterKillEnemies)
        {
            behavior = "Fredom";
        }
    }

    public void Die()
    {
        // This guard stops repeated hits from replaying the death or scheduling another game over.
        if (isDead) return;

        isDead = true;
        
        agent.Stop();
        anim.Play("Death");

        Destroy(gameObject, 10f);

        Invoke("ShowWindowGameover", 2f);
    }

    public void ShowWindowGameover()
    {
        if (PlayerPref.is_apply_chang)
        {
            gpManager.GameOver();
        }
    }



}
