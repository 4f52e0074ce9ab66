using UnityEngine;

public class VehicleSelection : ALRORIOSingleton<VehicleSelection> {
	public Player[] Vehicles;
	public int Selected;

	public void SelectVehicle()
	{
		ReferenceManager.I.SetActiveCar(Vehicles[Selected]);
	}
}
