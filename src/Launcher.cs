using UnityEngine;

/// <summary>
/// The first scene: sets the services going and opens the Limb.
/// </summary>
public class Launcher : MonoBehaviour
{
    private void Start()
    {
        FirebaseManager.Instance.Init();
        AdManager.Instance.Init();

        // CoinsList finds the store with FindObjectOfType, so it is kept through scene loads.
        DontDestroyOnLoad(new GameObject("PurchaseManager", typeof(PurchaseManager)));

        GameManager.Instance.PlayServicesAuth();
        SceneLoader.Instance.Load("Limb");
    }
}
