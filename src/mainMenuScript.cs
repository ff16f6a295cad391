using UnityEngine;

public class mainMenuScript : MonoBehaviour {
public GUITexture mainTexture;//  fundo do menu
	public GUITexture playButton;//  botão Play
	public GUITexture optionsButton;//  botão Options
	public GUITexture exitButton;//  botão Exit
    public GUITexture button4x4;
    public GUITexture buttonSpeed;
    public GUITexture buttonCity;
    public GUITexture buttonTrial;
	
	public Vector2 touchCoord; //  coordenadas do toque na tela
	public bool isTouched;  // há algum toque na tela no momento ?
    public string lockedCars;
	
	void Start ()
	{
		// tudo abaixo são configurações de tamanho e posição dos objetos, no caso configurações do menu principal
		mainTexture.transform.position = new Vector3(mainTexture.transform.position.x, mainTexture.transform.position.y, -1);
		// Background inset is centred on the transform, so offsets of minus half the screen make
		// it fill the whole screen.
		mainTexture.pixelInset = new Rect(-Screen.width/2, -Screen.height/2,  Screen.width, Screen.height);
		
		// Play button is square, sized from screen width so it keeps its shape on any aspect
		// ratio.
		playButton.pixelInset = new Rect(-Screen.width/4,-Screen.height/2.5f,  Screen.width/6, Screen.width/6);
		
		// Options and Exit use fixed pixel sizes measured from the screen edges, so they do not
		// scale with resolution.
		optionsButton.pixelInset = new Rect(Screen.width/2-220, -Screen.height/2+20,  200f, 200f);
		
		exitButton.pixelInset = new Rect(Screen.width/2-120, Screen.height/2-120,  100, 100);
		
		
        // All four promo buttons start with a zero-size inset so they are hidden and cannot be
        // hit; Start only enlarges those whose store link has not yet been opened.
        button4x4.pixelInset = new Rect(0, 0, 0, 0);
		
        buttonSpeed.pixelInset = new Rect(0, 0, 0, 0);
        buttonCity.pixelInset = new Rect(0, 0, 0, 0);
        buttonTrial.pixelInset = new Rect(0, 0, 0, 0);


        // aqui definimos a posição dos botões de desbloqueio das pistas no menu principal
        if (!PlayerPrefs.HasKey("cityDownload"))
            buttonCity.pixelInset = new Rect(-Screen.width/100, -Screen.height/2.5f, Screen.height/4, Screen.height/3);
        // end if
        
        if (!PlayerPrefs.HasKey("4x4Download"))
            button4x4.pixelInset = new Rect(Screen.width/6, -Screen.height/2.5f, Screen.height/4, Screen.height/3);
        // end if

        if (!PlayerPrefs.HasKey("speedDownload"))
            buttonSpeed.pixelInset = new Rect(Screen.width/3, -Screen.height/2.5f, Screen.height/4, Screen.height/3);
        // end if

        if (!PlayerPrefs.HasKey("trialDownload"))
			buttonTrial.pixelInset = new Rect(Screen.width/6, 0, Screen.height/4, Screen.height/3);
	} 
	
	/// <summary>
	/// Every touch is checked against every button, so several buttons can fire in the same frame
	/// if touches land on different buttons.
	/// </summary>
	void Update ()
	{
		     ///	entramos no laço que verifica os toques
			 for(int i = 0; i < Input.touchCount; i++)  {
			 	// pegamos informações sobre os toques na tela
			 	Touch touch = Input.touches[i];
				///////////////////////////////	opção PLAY
				///  se for o primeiro toque e ela aconteceu em cima do botão Play
				if (touch.phase == TouchPhase.Began && playButton.HitTest(touch.position))
				{
					// carregamos a cena Garage
					Application.LoadLevel("garage");
				}
				// end if
				
				
				/////////////////////////////	opção EXIT
				///  se for o primeiro toque e ela aconteceu em cima do botão Exit
				if (touch.phase == TouchPhase.Began && exitButton.HitTest(touch.position))
				{
					// fechamos o aplicativo
					Application.Quit();
				}
				// end if
				
				//        ----------------------------------------------------> opção CITY
                if (touch.phase == TouchPhase.Began && buttonCity.HitTest(touch.position))
				{
					// The reward is granted as soon as the store page is opened; nothing checks
					// that the other game was installed.
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObreRen.CMR");

					// desbloqueamos essa pista
					PlayerPrefs.SetInt("cityDownload", 1);
					
					// retiramos o botão
					buttonCity.pixelInset = new Rect(0, 0, 0, 0);
					
					// damos a premiação para os jogos que baixarem
					if (PlayerPrefs.HasKey("playerMoney"))
						PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+500);
					else
						PlayerPrefs.SetInt("playerMoney", 500);
					// end if
				}
				// end if
				
				//        ----------------------------------------------------> opção 4X4
                if (touch.phase == TouchPhase.Began && button4x4.HitTest(touch.position))
				{
					// Once the download key is set, Start keeps this button hidden on later
					// launches; during this session the zero-size inset stops a second 500-coin
					// reward.
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObreRen.Derby2");
					
					// desbloqueamos essa pista
					PlayerPrefs.SetInt("4x4Download", 1);
					
					// retiramos o botão
					button4x4.pixelInset = new Rect(0, 0, 0, 0);
					
					// damos a premiação para os jogos que baixarem
					if (PlayerPrefs.HasKey("playerMoney"))
						PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+500);
					else
						PlayerPrefs.SetInt("playerMoney", 500);
					// end if
				}
				// end if
				
				//        ----------------------------------------------------> opção SPEED
                if (touch.phase == TouchPhase.Began && buttonSpeed.HitTest(touch.position))
				{
					// The key stores 1, but only its presence is tested, so any stored value hides
					// the button.
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObreRen.MSR");
					
					// desbloqueamos essa pista
					PlayerPrefs.SetInt("speedDownload", 1);
					
					// retiramos o botão
					buttonSpeed.pixelInset = new Rect(0, 0, 0, 0);
					
					// damos a premiação para os jogos que baixarem
					if (PlayerPrefs.HasKey("playerMoney"))
						PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+500);
					else
						PlayerPrefs.SetInt("playerMoney", 500);
					// end if
				}
				// end if
				
				//        ----------------------------------------------------> opção TRIAL
                if (touch.phase == TouchPhase.Began && buttonTrial.HitTest(touch.position))
				{
					// Each link adds 500 coins, so opening all four gives 2000 on top of the
					// current balance.
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.ObreRen.OTE");
					
					// desbloqueamos essa pista
					PlayerPrefs.SetInt("trialDownload", 1);
					
					// retiramos o botão
					buttonTrial.pixelInset = new Rect(0, 0, 0, 0);

					// damos a premiação para os jogos que baixarem
					if (PlayerPrefs.HasKey("playerMoney"))
						PlayerPrefs.SetInt("playerMoney", PlayerPrefs.GetInt("playerMoney")+500);
					else
						PlayerPrefs.SetInt("playerMoney", 500);
					// end if
				}
				// end if
				
			 }
	}
}
