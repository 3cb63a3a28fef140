using UnityEngine;

/// <summary>
/// The player's coins in the garage, kept in PlayerPrefs "TotalCoins".
/// </summary>
public class TotalCoins : MonoBehaviour {
	
	public int totalCoins;
	
	void Start () {
		totalCoins = PlayerPrefs.GetInt("TotalCoins");
	}
	
	public void deductCoins(int coins)
	{
		totalCoins -= coins;
		PlayerPrefs.SetInt("TotalCoins", totalCoins);
	}
}
