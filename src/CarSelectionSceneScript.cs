using UnityEngine;

// The car-selection scene's script; the gameplay asks it which car the saved cash and coins can unlock.
public class CarSelectionSceneScript : MonoBehaviour {
	// Cars bus1 to bus5: their prices and stats. Car 1 is owned from the start.
	static int[] Car_Cash = {0, 3000, 8000, 15000, 25000};
	static int[] Car_Coins = {0, 100, 300, 600, 1000};
	static int[] Car_Steer = {1, 2, 3, 4, 5};
	static int[] Car_Engine = {1, 2, 3, 4, 5};
	static int[] Car_Score = {10, 20, 30, 40, 50};
	static int[] Car_FourWheelDrive = {0, 0, 0, 1, 1};
	
	// The first car not yet owned that the cash and the coins both pay for, its details saved under
	// checkCarUnlock_*; string.Empty when there is none.
	public static string checkCarUnlock(int cash, int coins) {
		for (int i = 0; i < Car_Cash.Length; i++) {
			int car = i + 1;
			if (PlayerPrefs.GetInt("car" + car) != 1 && cash >= Car_Cash[i] && coins >= Car_Coins[i]) {
				string name = "bus" + car;
				PlayerPrefs.SetString("checkCarUnlock_Name", name);
				PlayerPrefs.SetInt("checkCarUnlock_Cash", Car_Cash[i]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins", Car_Coins[i]);
				PlayerPrefs.SetInt("checkCarUnlock_car", car);
				PlayerPrefs.SetString("checkCarUnlock_selected_car", name);
				PlayerPrefs.SetInt("checkCarUnlock_steer", Car_Steer[i]);
				PlayerPrefs.SetInt("checkCarUnlock_engine", Car_Engine[i]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore", Car_Score[i]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive", Car_FourWheelDrive[i]);
				return name;
			}
		}
		return string.Empty;
	}
}
