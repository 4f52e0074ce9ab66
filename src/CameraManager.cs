using UnityEngine;

public class CameraManager : ALRORIOSingleton<CameraManager> {
}
