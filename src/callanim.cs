/*
 * Plays the death menu by firing the "Dead" trigger on an assigned Animator.
 */
using UnityEngine;

public class callanim : MonoBehaviour
{
	
	public Animator DeathMenu;
	
	public void OnDeath(){
		DeathMenu.SetTrigger("Dead");
	}
}
