using UnityEngine;

/// <summary>
/// Profile screen for three save slots. The selected slot is playerNumber (0..2), which is also the
/// suffix on every per-slot PlayerPrefs key. Names are held in playerNames and saved as one array
/// under "PlayerNames".
/// </summary>
public class profilesScript : MonoBehaviour {

	public int fieldNumber;
	public string input = "New Player";
	string[] playerNames = new string[3];
	public bool isActive;
	public GameObject tik1;
	GameObject tik1Obj;
	public tk2dButton removeButton1;
	public tk2dButton removeButton2;
	public tk2dButton removeButton3;
	public tk2dButton backButton;
	public tk2dButton cup1Button;
	public tk2dButton cup2Button;
	public tk2dButton cup3Button;
	public tk2dButton textField1;
	public tk2dButton textField2;
	public tk2dButton textField3;
	public tk2dTextMesh nametext1;
	public tk2dTextMesh nametext2;
	public tk2dTextMesh nametext3; 
	public bool goToGame;
	public TouchScreenKeyboard keyboard;
	string playersName;
	int playerNumber;
	bool[] playersObjectives = new bool[75];
	bool[] playersInstructions = new bool[14];
	bool[] objectivesState = new bool[3];
	int[] objectivesNumber = new int[3];
	bool keyboardOn;
	public bool backtouched;
	// Use this for initialization
	void Awake () {
	// фиксирует ширину игрового поля, дизайн рассчитан на экран с соотношением сторон 1:1,46
		float cameraratio = (float)Screen.height / Screen.width;
		// With orthographicSize equal to height/width, the visible width is always 2 world units.
		// For example, 1920x1080 portrait gives 1.78 and a width of 2. Screens wider than 1:1.46,
		// such as 1024x768 at 1.33, are clamped to 1.46, so the height stays at 2.92 units
		// instead.
		if (cameraratio < 1.46f){
			cameraratio = 1.46f;
		}
		Camera.mainCamera.orthographicSize = cameraratio;


	}

	void Start () {
		int i = 0;
	// Если это первый старт игры, то будут созданы все необходимые переменные для игры. 
		if(PlayerPrefs.HasKey("firstTime")){
			playerNames = PlayerPrefsX.GetStringArray("PlayerNames");
			playerNumber = PlayerPrefs.GetInt("PlayersNumber");
			// playerNumber indexes playerNames, so the saved "PlayersNumber" must stay in 0..2.
			playersName = playerNames[playerNumber];

	// В зависимости, с чем из трех вариантов имени игрока на странице будет работа пользователя, появится галочка в соответствующей позиции.
			if(playerNumber == 0){
				// The tick is placed a fixed 0.6 units right of the first field's x, at the row of
				// the selected slot, with z set to -2.
				tik1Obj = Instantiate (tik1, new Vector3 (textField1.transform.position.x + 0.6f, textField1.transform.position.y, -2.0f), transform.rotation)as GameObject;
				isActive = true;
				// Sprite 4 marks the selected slot's remove button and sprite 0 marks the others.
				// The same convention is used in every branch and delegate.
				removeButton1.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton3.GetComponent<tk2dSprite>().spriteId = 0;
			}
			else if(playerNumber == 1){
				tik1Obj = Instantiate (tik1, new Vector3 (textField1.transform.position.x + 0.6f, textField2.transform.position.y, -2.0f), transform.rotation)as GameObject;
				isActive = true;
				removeButton1.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton3.GetComponent<tk2dSprite>().spriteId = 0;
			}
			else if(playerNumber == 2){
				tik1Obj = Instantiate (tik1, new Vector3 (textField1.transform.position.x + 0.6f, textField3.transform.position.y, -2.0f), transform.rotation)as GameObject;
				isActive = true;
				removeButton1.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton3.GetComponent<tk2dSprite>().spriteId= 4;
			}
			// Per-slot keys are the base name plus the slot index, for example
			// "PlayersObjectives1" for the second slot.
			playersObjectives = PlayerPrefsX.GetBoolArray("PlayersObjectives"+playerNumber.ToString());
			playersInstructions = PlayerPrefsX.GetBoolArray("PlayersInstructions"+playerNumber.ToString());
			objectivesState = PlayerPrefsX.GetBoolArray("ObjectivesState" + playerNumber.ToString());
			objectivesNumber = PlayerPrefsX.GetIntArray("ObjectivesNumber" + playerNumber.ToString());

		}
		else{
			// The flag is written first, so later starts take the loading branch above.
			PlayerPrefs.SetInt("firstTime", 1);
	// Если режим игры уже был выбран, кнопка возврата вернёт сразу в игру.
			if(PlayerPrefs.HasKey("mode")){
				// "mode" holds a scene index that the back button loads directly.
				goToGame = true;
			}
	// Создание переменных 
			for(int j = 0; j<3; j++){
				playerNames[j] = "NewPlayer";
				// The whole name array is rewritten on each pass. After the third pass all three
				// slots hold "NewPlayer".
				PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
				for(i = 0; i<75; i++){
				    playersObjectives[i] = false;
				}
				PlayerPrefsX.SetBoolArray("PlayersObjectives"+j.ToString(), playersObjectives);
				for(i = 0; i<14; i++){
				    playersInstructions[i] = false;
				}
				PlayerPrefsX.SetBoolArray("PlayersInstructions"+j.ToString(), playersInstructions);
				for(i = 0; i<3; i++){
				    objectivesState[i] = false;
				}
				PlayerPrefsX.SetBoolArray("ObjectivesState"+j.ToString(), objectivesState);
				for(i = 0; i<3; i++){
				    objectivesNumber[i] = i;
				}
				PlayerPrefsX.SetIntArray("ObjectivesNumber"+j.ToString(), objectivesNumber);
			}
			playersName = playerNames[playerNumber];
		}
	}
	
	// Update is called once per frame
	void Update () {
	// Здесь прописываются имена игроков на странице.
		nametext1.text = playerNames[0];
		nametext1.Commit();
		nametext2.text = playerNames[1];
		nametext2.Commit();
		nametext3.text = playerNames[2];
		nametext3.Commit();
	// Делегаты событий для разных кнопок
		cup1Button.ButtonPressedEvent -= cup1ButtonDelegate;
		cup1Button.ButtonPressedEvent += cup1ButtonDelegate;
		cup2Button.ButtonPressedEvent -= cup2ButtonDelegate;
		cup2Button.ButtonPressedEvent += cup2ButtonDelegate;
		cup3Button.ButtonPressedEvent -= cup3ButtonDelegate;
		cup3Button.ButtonPressedEvent += cup3ButtonDelegate;
		backButton.ButtonPressedEvent -= backButtonDelegate;
		backButton.ButtonPressedEvent += backButtonDelegate;
		textField1.ButtonPressedEvent -= textField1Delegate;
		textField1.ButtonPressedEvent += textField1Delegate;
		textField2.ButtonPressedEvent -= textField2Delegate;
		textField2.ButtonPressedEvent += textField2Delegate;
		textField3.ButtonPressedEvent -= textField3Delegate;
		textField3.ButtonPressedEvent += textField3Delegate;
		removeButton1.ButtonPressedEvent -= removeButton1Delegate;
		removeButton1.ButtonPressedEvent += removeButton1Delegate;
		removeButton2.ButtonPressedEvent -= removeButton2Delegate;
		removeButton2.ButtonPressedEvent += removeButton2Delegate;
		removeButton3.ButtonPressedEvent -= removeButton3Delegate;
		removeButton3.ButtonPressedEvent += removeButton3Delegate;
	// если клавиатура не null
		if(keyboard!=null){
	// Если клавиатура открыта
			if(keyboard.active){
				input = keyboard.text;
			}
			else{
	// если клавиатура закрыта, то меняется переменная, которая контролирует открытие клавиатуры
				keyboardOn = false;
			}
		}
	// В зависимости от того, в какое поле ввода было нажатие и где, какие-то переменные становятся активными
		if(fieldNumber == 1){
			nametext1.text = input;
			nametext1.Commit();
			playerNames[0] = input;
			playersName = playerNames[0];
		}
		if(fieldNumber == 2){
			nametext2.text = input;
			nametext2.Commit();
			playerNames[1] = input;
			playersName = playerNames[1];
		}
		if(fieldNumber == 3){
			nametext3.text = input;
			nametext3.Commit();
			playerNames[2] = input;
			playersName = playerNames[2];
		}

	}
	// первая нажимаемая кнопка, контролирует открытие клавиатуры, а также устанавливает появление галочки, сообщая о выборе первого возможного имени игрока "NewPlayer"(первый).
	public void textField1Delegate(tk2dButton source){
	// Если клавиатура закрыта
		if(!keyboardOn){
			// The keyboardOn flag blocks a second keyboard while one is open.
			keyboardOn = true;
	// Если имя "NewPlayer", поле ввода открывается пустым, иначе с текущим именем.
			if(nametext1.text.Equals("NewPlayer")){
				input = string.Empty;
			}
			else{
				input = nametext1.text;
			}
	// Открытие клавиатуры.
			keyboard = TouchScreenKeyboard.Open(input, TouchScreenKeyboardType.URL);
			fieldNumber = 1;
			// isActive records whether the tick object exists. If it does, it is moved; otherwise
			// a new one is instantiated.
			if(isActive){
				tik1Obj.transform.position = new Vector3(textField1.transform.position.x + 0.6f, textField1.transform.position.y, -2.0f);
				removeButton1.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton3.GetComponent<tk2dSprite>().spriteId = 0;
			}
			else{
				tik1Obj = Instantiate (tik1, new Vector3 (textField1.transform.position.x + 0.6f, textField1.transform.position.y, -2.0f), transform.rotation)as GameObject; 
				removeButton1.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton3.GetComponent<tk2dSprite>().spriteId = 0;
				isActive = true;
			}
			playerNumber = 0;
			// Tapping a field also makes that slot the selected one, and the choice is saved
			// immediately.
			PlayerPrefs.SetInt("PlayersNumber", playerNumber);
			
		}

	}
	// устанавливает появление галочки, сообщая о выборе второго возможного имени игрока "NewPlayer" (второй).
	public void textField2Delegate(tk2dButton source){
		// Same flow as the first field, for slot index 1.
		if(!keyboardOn){
			keyboardOn = true;
			if(nametext2.text.Equals("NewPlayer")){
				input = string.Empty;
			}
			else{
				input = nametext2.text;
			}
			keyboard = TouchScreenKeyboard.Open(input, TouchScreenKeyboardType.URL);
			fieldNumber = 2;
			if(isActive){
				tik1Obj.transform.position = new Vector3(textField2.transform.position.x + 0.6f, textField2.transform.position.y, -2.0f);
				removeButton2.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton1.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton3.GetComponent<tk2dSprite>().spriteId = 0;
				
			}
			else{
				tik1Obj = Instantiate (tik1, new Vector3 (textField2.transform.position.x + 0.6f, textField2.transform.position.y, -2.0f), transform.rotation)as GameObject; 
				removeButton2.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton1.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton3.GetComponent<tk2dSprite>().spriteId = 0;
				isActive = true;
			}
			playerNumber = 1;
			PlayerPrefs.SetInt("PlayersNumber", playerNumber);
			
		}

	}
	// устанавливает появление галочки, показывая выбор игрока третьего (последнего) имени "NewPlayer"
	public void textField3Delegate(tk2dButton source){
		// Same flow as the first field, for slot index 2.
		if(!keyboardOn){
			keyboardOn = true;
			if(nametext3.text.Equals("NewPlayer")){
				input = string.Empty;
			}
			else{
				input = nametext3.text;
			}
			keyboard = TouchScreenKeyboard.Open(input, TouchScreenKeyboardType.URL);
			fieldNumber = 3;
			if(isActive){
				tik1Obj.transform.position = new Vector3(textField3.transform.position.x + 0.6f, textField3.transform.position.y, -2.0f);
				removeButton3.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton1.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 0;
				
			}
			else{
				tik1Obj = Instantiate (tik1, new Vector3 (textField3.transform.position.x + 0.6f, textField3.transform.position.y, -2.0f), transform.rotation)as GameObject; 
				removeButton3.GetComponent<tk2dSprite>().spriteId = 4;
				removeButton1.GetComponent<tk2dSprite>().spriteId = 0;
				removeButton2.GetComponent<tk2dSprite>().spriteId = 0;
				isActive = true;
			}
			playerNumber = 2;
			PlayerPrefs.SetInt("PlayersNumber", playerNumber);
			
		}

	}
	// Эта кнопка нажимается если нужно сбросить имя и начать игру в лице игрока первого имени "NewPlayer"(первого).
	public void removeButton1Delegate(tk2dButton source){
		// Name, progress arrays and saved keys are reset only when this slot is the selected one.
		if(playerNumber == 0){
			isActive = false;
			Destroy(tik1Obj);
			int i = 0;
			// input is reset as well, because Update keeps copying input into the slot while
			// fieldNumber still points at it.
			input = "NewPlayer";
			playerNames[0] = "NewPlayer";
			playersName = playerNames[0];
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			for(i = 0; i<75; i++){
				playersObjectives[i] = false;
			}
			PlayerPrefsX.SetBoolArray("PlayersObjectives"+playerNumber.ToString(), playersObjectives);
			for(i = 0; i<14; i++){
				playersInstructions[i] = false;
			}
			PlayerPrefsX.SetBoolArray("PlayersInstructions"+playerNumber.ToString(), playersInstructions);
			for(i = 0; i<3; i++){
				objectivesState[i] = false;
			}
			PlayerPrefsX.SetBoolArray("ObjectivesState"+playerNumber.ToString(), objectivesState);
			for(i = 0; i<3; i++){
				// Objective numbers go back to 0, 1, 2, matching the values written on first
				// start.
				objectivesNumber[i] = i;
			}
			PlayerPrefsX.SetIntArray("ObjectivesNumber"+playerNumber.ToString(), objectivesNumber);
			
		// Обнуление всех ключей и значений(очков) игрока с именем "New Player"(первый), таблица лидеров забудет об этом имени, но при этом сохранит остальные, не обращая внимание
		// обнуляются задачи, выполненные инструкции и т.д.
//Fish!
		PlayerPrefs.DeleteKey("objective5Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective6Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective7B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective12RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("score1" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("dummyNumber" + playerNumber.ToString());
//Bomb!
		PlayerPrefs.DeleteKey("bomb10" + playerNumber.ToString());	
		PlayerPrefs.DeleteKey("score2" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("bomb15" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective30P&YNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective35Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective40shfNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective44B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective45Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective52RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective57Y&PNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("bomb40" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective61B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective63Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective64RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("dummyNumber2" + playerNumber.ToString());
//All!
		PlayerPrefs.DeleteKey("objective69Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("score3" + playerNumber.ToString());	
		PlayerPrefs.DeleteKey("dummyNumber3" + playerNumber.ToString());
		}
			

}

	// Эта кнопка нажимается если нужно сбросить имя и начать игру в лице второго/второго игрока "NewPlayer"(второй).
	public void removeButton2Delegate(tk2dButton source){
		// Same reset as the first remove button, for slot index 1.
		if(playerNumber == 1){
			isActive = false;
			Destroy(tik1Obj);
			int i = 0;
			input = "NewPlayer";
			playerNames[1] = "NewPlayer";
			playersName = playerNames[1];
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			for(i = 0; i<75; i++){
				playersObjectives[i] = false;
			}
			PlayerPrefsX.SetBoolArray("PlayersObjectives"+playerNumber.ToString(), playersObjectives);
			for(i = 0; i<14; i++){
				playersInstructions[i] = false;
			}
			PlayerPrefsX.SetBoolArray("PlayersInstructions"+playerNumber.ToString(), playersInstructions);
			for(i = 0; i<3; i++){
				objectivesState[i] = false;
			}
			PlayerPrefsX.SetBoolArray("ObjectivesState"+playerNumber.ToString(), objectivesState);
			for(i = 0; i<3; i++){
				objectivesNumber[i] = i;
			}
			PlayerPrefsX.SetIntArray("ObjectivesNumber"+playerNumber.ToString(), objectivesNumber);
		// Обнуление всех ключей и значений(очков) игрока с именем "New Player"(второй), таблица лидеров забудет об этом имени, но при этом сохранит остальные, не обращая внимание
		// обнуляются задачи, выполненные инструкции и т.д.
//Fish!
		PlayerPrefs.DeleteKey("objective5Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective6Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective7B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective12RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("score1" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("dummyNumber" + playerNumber.ToString());
//Bomb!
		PlayerPrefs.DeleteKey("bomb10" + playerNumber.ToString());	
		PlayerPrefs.DeleteKey("score2" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("bomb15" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective30P&YNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective35Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective40shfNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective44B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective45Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective52RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective57Y&PNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("bomb40" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective61B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective63Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective64RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("dummyNumber2" + playerNumber.ToString());
//All!
		PlayerPrefs.DeleteKey("objective69Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("score3" + playerNumber.ToString());	
		PlayerPrefs.DeleteKey("dummyNumber3" + playerNumber.ToString());
		}
			
		
	}
	// Эта кнопка нажимается если нужно сбросить имя и начать игру в лице третьего/последнего игрока "NewPlayer"(третий).
	public void removeButton3Delegate(tk2dButton source){
		// Same reset as the first remove button, for slot index 2.
		if(playerNumber == 2){
			isActive = false;
			Destroy(tik1Obj);
			int i = 0;
			input = "NewPlayer";
			playerNames[2] = "NewPlayer";
			playersName = playerNames[2];
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			for(i = 0; i<75; i++){
				playersObjectives[i] = false;
			}
			PlayerPrefsX.SetBoolArray("PlayersObjectives"+playerNumber.ToString(), playersObjectives);
			for(i = 0; i<14; i++){
				playersInstructions[i] = false;
			}
			PlayerPrefsX.SetBoolArray("PlayersInstructions"+playerNumber.ToString(), playersInstructions);
			for(i = 0; i<3; i++){
				objectivesState[i] = false;
			}
			PlayerPrefsX.SetBoolArray("ObjectivesState"+playerNumber.ToString(), objectivesState);
			for(i = 0; i<3; i++){
				objectivesNumber[i] = i;
			}
			PlayerPrefsX.SetIntArray("ObjectivesNumber"+playerNumber.ToString(), objectivesNumber);
		// Обнуление всех ключей и значений(очков) игрока с именем "New Player"(третий), таблица лидеров забудет об этом имени, но при этом сохранит остальные, не обращая внимание
		// обнуляются задачи, выполненные инструкции и т.д.
//Fish!
		PlayerPrefs.DeleteKey("objective5Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective6Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective7B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective12RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("score1" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("dummyNumber" + playerNumber.ToString());
//Bomb!
		PlayerPrefs.DeleteKey("bomb10" + playerNumber.ToString());	
		PlayerPrefs.DeleteKey("score2" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("bomb15" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective30P&YNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective35Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective40shfNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective44B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective45Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective52RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective57Y&PNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("bomb40" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective61B&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective63Y&BNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("objective64RGBNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("dummyNumber2" + playerNumber.ToString());
//All!
		PlayerPrefs.DeleteKey("objective69Y&RNum" + playerNumber.ToString());
		PlayerPrefs.DeleteKey("score3" + playerNumber.ToString());	
		PlayerPrefs.DeleteKey("dummyNumber3" + playerNumber.ToString());
		}
			
		
	}
	// Эта кнопка возвращает в меню, и завершает сохранение. Также если был нажат play, то через эту кнопку можно вернуться сразу в игру.
	public void backButtonDelegate(tk2dButton source){
		// backtouched lets only the first press save and load a scene. Nothing shown here sets it
		// back to false.
		if(!backtouched){
			backtouched = true;
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			// "PlayerName" carries the selected slot's name to the other scenes.
			PlayerPrefs.SetString("PlayerName", playersName);
			PlayerPrefs.SetInt("PlayersNumber", playerNumber);
			if(goToGame){
				// If a mode was saved before first start, this loads that scene index; otherwise
				// it loads scene 1.
				Application.LoadLevel(PlayerPrefs.GetInt("mode"));
			}
			else{
				Application.LoadLevel(1);
			}
		}
	}

	// перейти в рубку с именем игрока "NewPlayer"(первый) в лидере.
	public void cup1ButtonDelegate(tk2dButton source){
		// The isLoadingLevel guard ignores presses while a scene is already loading.
		// "PlayersNumberStat" tells scene 3 which slot's stats to show, separately from the
		// selected slot.
		if(!Application.isLoadingLevel){
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			PlayerPrefs.SetInt("PlayersNumberStat", 0);
			Application.LoadLevel(3);
		}
	}

	// перейти в рубку с именем игрока "NewPlayer"(второй) в лидере.
	public void cup2ButtonDelegate(tk2dButton source){
		if(!Application.isLoadingLevel){
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			PlayerPrefs.SetInt("PlayersNumberStat", 1);
			Application.LoadLevel(3);
		}
	}
	
	// перейти в рубку с именем игрока "NewPlayer"(третий-последний) в лидере.
	public void cup3ButtonDelegate(tk2dButton source){
		if(!Application.isLoadingLevel){
			PlayerPrefsX.SetStringArray("PlayerNames", playerNames);
			PlayerPrefs.SetInt("PlayersNumberStat", 2);
			Application.LoadLevel(3);
		}
	}

}
