/*
 * Holds an inspector-assigned array of AnimalAI references and has no behaviour.
 */
using UnityEngine;

public class Roar : MonoBehaviour 
{
	public AnimalAI[] AnimalAI;	

}
