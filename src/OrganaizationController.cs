using UnityEngine;

public class OrganaizationController : MonoBehaviour {
	public void OpenWindow(){
	}
}
