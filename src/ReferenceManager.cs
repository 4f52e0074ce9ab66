using UnityEngine;

public class ReferenceManager : ALRORIOSingleton<ReferenceManager> {
	public Player player;
	public CarControl carControl;
	public ScoreSystem scoreSystem = new ScoreSystem();

	public void SetActiveCar(Player car)
	{
		player = car;
		carControl = car.GetComponent<CarControl>();
		CameraManager.I.GetComponent<CamSmoothFollow>().target = car.transform;
		MiniMap.Instance.SetTarget();
	}
}
