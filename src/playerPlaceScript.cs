using UnityEngine;

/// <summary>
/// Shows the end-of-race message, pays prize money by place and returns to the garage after a
/// touch.
/// </summary>
public class playerPlaceScript : MonoBehaviour
{
	public GameObject[] cars;  //  o numero de carros
	public GUITexture playerLoose; 
	public GUITexture playerWin; 
	public GUITexture secondPlace; 
	public GUITexture thirdPlace; 
	
	/// <summary>
	/// Place starts at 4, meaning no finishing position yet; another script must lower it for a
	/// prize.
	/// </summary>
	public int place = 4;
	
	public int humanCar;  //  o carro do player
	
	public bool isGameOver;
	
	public Vector2 TouchPosition;

    void Start()
    {
        // The interstitial is loaded at race start so it is ready to show when the player leaves.
        AdmobAd.Instance().LoadInterstitialAd(true);
		// pegamos o carro do player
		for (int i = 0; i < cars.Length; i++)
		{
			if (cars[i].gameObject.GetComponent<CarControl>().human)
			{
				// If no car is flagged human, humanCar stays 0; if several are, the last one wins.
				humanCar = i;
			}
		}
		// end for
		
		// esses ifs servem apenas para esconder alguns carros das pistas que não acontecerá a corrida pois o player não a selecionou
		if (humanCar != 0 && humanCar != 3 && humanCar != 4)
		{
			// The car array needs at least five entries, because indices 0, 1, 2 and 4 are used
			// here.
			cars[0].gameObject.SetActive(false);
			cars[4].gameObject.SetActive(false);	
		}
		else
		{
			cars[2].gameObject.SetActive(false);
			cars[1].gameObject.SetActive(false);
		}
		// end if
	}
	
	void Update ()
	{
		// enquanto a corrida não terminou, verificamos o resultado do player
		if (!isGameOver)
		{
			// Places 2 and 3 are only paid once the player's car is no longer alive, while first
			// place is paid straight away.
			if (!cars[humanCar].gameObject.GetComponent<CarControl>().isAlife)
			{
				// damos a mensagem de derrota, se ele estiver em combate
				if (place > 3)
				{
					playerLoose.pixelInset = new Rect(-Screen.width/4, -Screen.height/4, Screen.width/2, Screen.height/2);
					playerLoose.gameObject.SetActive(true);
					isGameOver = true;
				}
				
				// há pósiçòes de terceiro e quarto para o player, nesses casos damos a mensagem correspondente
				if (place == 3)
				{
					thirdPlace.pixelInset = new Rect(-Screen.width/4, -Screen.height/4, Screen.width/2, Screen.height/2);
					thirdPlace.gameObject.SetActive(true);
					// Adds to the saved balance; GetInt returns 0 if the key does not exist, so a
					// first prize starts from 0.
					PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+50);
					isGameOver = true;
				}
				// end if

				// mensagem de segundo lugar
				if (place == 2)
				{
					secondPlace.pixelInset = new Rect(-Screen.width/4, -Screen.height/4, Screen.width/2, Screen.height/2);
					secondPlace.gameObject.SetActive(true);
					PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+100);
					isGameOver = true;
				}
				// end if
			}

			// mensagem de 1° luagar
			if (place == 1)
			{
				playerWin.pixelInset = new Rect(-Screen.width/4, -Screen.height/4, Screen.width/2, Screen.height/2);
				playerWin.gameObject.SetActive(true);
				PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+150);
				// isGameOver is set in every branch, so the prize is paid only once per race.
				isGameOver = true;
			}
		}
		// end if

        // touchCount = número de toques na tela
        if(isGameOver)
        {

            // Only the first touch is read, whatever i is; any touch with positive x and y leaves
            // the screen.
            for (int i = 0; i < Input.touchCount; i++)
            {
                // guarda a posição do toque na tela em TouchPosition
                TouchPosition = Input.GetTouch(0).position;
                if (TouchPosition.x > 0 && TouchPosition.y > 0)
                {
                // Disabling this script stops further prizes, ad calls and loads while the garage
                // scene loads asynchronously.
                enabled = false;
                AdmobAd.Instance().ShowInterstitialAd();
				// carregamos a cena Garage
				Application.LoadLevelAsync("garage");
				break;
                }
            }
        }
	}
}
