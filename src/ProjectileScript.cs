/*
 * Pushes itself along its up axis once at start. When it hits another projectile it is destroyed
 * if outranked, and otherwise levels up and grows, up to MAX_LEVEL. When it hits anything that is
 * not a wall, it sends one TakeDamage per level.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour
{
    const int MAX_LEVEL = 4;

    public float projectileSpeed;
    private int projectileLevel = 1;

    // Use this for initialization
    void Start()
    {
        rigidbody2D.AddForce(transform.up.normalized * projectileSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D col)
    {
		if(col.gameObject.tag.Contains("Projectile")){
			// When the two levels are equal, both projectiles survive and level up.
			if (col.gameObject.GetComponent<ProjectileScript>().projectileLevel>projectileLevel){
				Destroy(gameObject);
			}else if (projectileLevel<MAX_LEVEL){
				LevelUp();
			}
		}else if (!col.gameObject.tag.Contains("Wall")){
			for (int i = 0; i < projectileLevel; i++)
			{
				col.gameObject.SendMessage("TakeDamage");
				Destroy(gameObject);
			}
		}
    }
    void LevelUp()
    {
        projectileLevel++;
        transform.localScale += new Vector3(1, 1, 1);
    }
}
