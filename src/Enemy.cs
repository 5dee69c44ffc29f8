/*
 * Patrols an enemy between two points, mirrors it at each turn and deactivates it once its health
 * reaches zero. Enemy_Attack sets the Animator flags that Update reads to decide whether to move,
 * and Attack_Hit calls EnemyDamage.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

    [SerializeField] private float enemy_Max_Health = 1.0f;
    [SerializeField] private float speed = 3.0f;
    [SerializeField] private Transform posA;
    [SerializeField] private Transform posB;
    private Vector3 targetPos;
    public bool IsFacingRight;
    private Animator anim;

    public float enemy_Current_Health {
        get; //auto-Property
        private set;
    }

    private void Awake() {
        anim = GetComponent<Animator>();
    }

    void Start() {
        enemy_Current_Health = enemy_Max_Health;
        anim.SetBool("isMoving", true);

        targetPos = posB.position;
        IsFacingRight = true;
    }

    private void Update() {

        // Distances ignore z, so coming within 0.05 units of either end in x and y swaps the
        // target to the other end.
        if(Vector2.Distance(transform.position, posA.position) < 0.05f) {
            targetPos = posB.position;
        }

        if(Vector2.Distance(transform.position, posB.position) < 0.05f) {
            targetPos = posA.position;
        }

        if (anim.GetBool("isMoving") && enemy_Current_Health > 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime);
        }
        else if(anim.GetBool("Attacking") || enemy_Current_Health <= 0f){
            // Moving toward its own position leaves the enemy where it is while it is attacking or
            // dead.
            transform.position = Vector3.MoveTowards(transform.position, transform.position, speed * Time.deltaTime);
        }


        FlipEnemy();
    }

    public void EnemyDamage(int damage) {

        // With the default maximum of 1, a single hit of 1 clamps health to 0 and starts the
        // death.
        enemy_Current_Health = Mathf.Clamp(enemy_Current_Health - damage, 0.0f, enemy_Max_Health);
     
        if (enemy_Current_Health <= 0) {
            anim.SetTrigger("Die");
            Invoke("Die", 0.8f);
        }
    }

    private void Die() {
        this.gameObject.SetActive(false);
    }

    public void FlipEnemy() { //Maintain the code organization
        // The enemy starts facing right and heading for posB, so the first Update negates scale x
        // and clears the flag; the next flip comes when the target becomes posA.
        if ((IsFacingRight && targetPos == posB.position) || (!IsFacingRight && targetPos == posA.position) ) {
            Vector3 local_Scale = transform.localScale;
            IsFacingRight = !IsFacingRight;
            local_Scale.x *= -1f;
            transform.localScale = local_Scale;
        }
    }
}
