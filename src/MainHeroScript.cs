using UnityEngine;

public class MainHeroScript : MonoBehaviour {

	[SerializeField] private GameObject top1;
	[SerializeField] private GameObject topCenter;
	[SerializeField] private GameObject top2;
	// Use this for initialization
	void Start () {
		if (Constant.CurrentBulletType == Constant.BulletType.CLUSTER) {
						top1.SetActive (true);
						top2.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
