/*
 * A MonoBehaviour that holds a long number and an int zero.
 */
using UnityEngine;

public class BigNumber : MonoBehaviour {
	public long number;
	public int zero;
	public BigNumber() {

	}
	public void Add(BigNumber value){

	}
}
