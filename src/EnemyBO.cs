/*
 * Holds an enemy's type setting and layer mask, plus stored values for type name, current health
 * and maximum health that are read and written through get and set pairs with no range checks.
 */
using UnityEngine;

public class EnemyBO : MonoBehaviour {

	public Constant.EnemyType type;
	public LayerMask enemyLayer;
	private string enemyType;
	private int enemyMaxHealth;
	private int enemyCurrentHealth;
	private int enemyDeltaHealth;
	private int enemyUnlockLevel;


	
	/************** Getters and Setters ****************/
	void OnEnable()
	{
	}
	public int getEnemyCurrentHealth()
	{
		return enemyCurrentHealth;
	}
	public void setEnemyCurrentHealth(int currHealth)
	{
		enemyCurrentHealth = currHealth;
	}

	public string getEnemyType()
	{
		return enemyType;
	}

	public void setEnemyType(string eType)
	{
		enemyType = eType;
	}

	public int getEnemyMaxHealth()
	{
		return enemyMaxHealth;
	}
	public void setEnemyMaxHealth(int maxHealth)
	{
		enemyMaxHealth = maxHealth;
	}



}
