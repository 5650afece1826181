using UnityEngine;

/// <summary>
/// Drives the player's paddle: input, ball serving and gluing, pickups, and timed spells. Paddle
/// size is an index into str_PlayerBat, shared through GameParameter.instace.iCurentBat, so the
/// array needs at least three entries for the default index 2.
/// </summary>
public class BatManager : MonoBehaviour 
{
	public structPlayerBat[] str_PlayerBat;	//Структура состояний платформы игрока

	public float fGameFieldBound = 8f;	//Ограничение смещения платформы налево и на право

	public float fGlueBallShiftZ = 1f;	//Смещение места приклеивания мяча
	
	public BoxCollider m_AdditCollider;	//Дополнительный колайдер, для  уборки "залежевшихся" мячей
	
	/// <summary>
	/// Half-range the paddle centre may travel: fGameFieldBound minus half the current paddle
	/// length, recomputed every frame.
	/// </summary>
	private float fCurentGameFieldBound;	//Текущие границы платформы
	public float playerVelocity;	//Скорость перемещения платформы
	private Vector3 playerPosition;	//Текущее положение платформы
	
	public GameObject mBallPrefab;	//Ссылка на префаб мяча
	
	private bool GlueBall;	//Определяет, находится ли в данный момент мяч на платформе
	private GameObject mGlueBall;	//Ссылка на мяч в настоящий момент времени
	
	//Маштабирование платформы
	//Условный маштаб 1. 
	public float fCurentBatScaleStep = 0.5f;	//Изменения длинны платформы, в соотвеветствии с маштабом указанным в редакторе в разных ее состояниях
	/// <summary>
	/// Divisor that turns a contact offset into a -1..1 bounce factor; set in ChangeBat as half the
	/// paddle length over fCurentBatScaleStep.
	/// </summary>
	private float fCurentBatScale = 1f;	//Текущее состояние маштаба
	
	private enum_Bonus en_CurentBonusType;	//Текущий тип бонуса
	
	//Плавающая платформа
	private int iCurentBat = 2;	//Текущее состояние длинны платформы
	/// <summary>
	/// Cached str_PlayerBat.Length, read in Start; the size pickups and the oscillating-size spell
	/// clamp against it.
	/// </summary>
	private int iNumBat;
	
	//Мегашарики
	private float fMegaBallTime = 15f;	//При получении Мегашариков иницилизируем переменную, 
										//в процессе работы которой делаем проверку на использование бонуса
										
	//Изменерие скорости мяча
	private float fBallSpeedChange = 1f;	//Изменяем скорость мячей
	
	private int iUseSpell_MinBall = 0;
		
	//Номер текущей платформы для плавания
	private int iUseSpell_RandomSize = 0;
	
	private float fUseSpell_MinBall_Time;		//Время работы заклинания
	private float fUseSpell_RandomSize_Time;	//Время работы заклинания
	private float fUseSpell_RandomSize_Counter;	//Счетчих для плавающей платформы
	/// <summary>
	/// Never written or read; the sweep direction lives in iUseSpell_RandomSize
	/// instead (1 shrinking, 2 growing).
	/// </summary>
	private int iUseSpell_RandomSize_Direct;
	
	//Вращение платформы
	private int iUseSpell_BatRotate = 0;	//Запуск процесса вращения платформы
	
	private int iUseSpell_BatRotateDirect = 1;//Определяет  направления вращения
		
	/// <summary>
	/// Counts half-swings of the rocking spell; the spell stops after the ninth.
	/// </summary>
	private int iUseSpell_BatRotateCounter = 0;//Счетчик угла поворота
	private float fUseSpell_BatRotateValue = 0.0f;//Угол вращения
	private float fUseSpell_BatRotateValueTo = 0.0f;//Угол вращения
	
	private int iUseSpell_DarkCloud = 0;		//Использовать заклинание
	private float fUseSpell_DarkCloud_Time;		//Время работы заклинания
	public ParticleSystem m_DarkCloud;	//Ссылка на партиклы тучки
	
	public ParticleSystem m_GreenFog;	//Ссылка на партиклы зеленого тумана
	public ParticleSystem m_BlueFog;	//Ссылка на партиклы синего тумана
	
	private int i_GreenFog_Use = 0;		//используем ли "Зеленые частицы"
	private float f_GreenFog_Time = 0.0f;//таймер зеленого эффекта
	
	private int i_BlueFog_Use = 0;		//используем ли "Синие частицы"
	private float f_BlueFog_Time = 0.0f;//таймер синего эффекта

	
	private int iUseSpell_RandomDirect = 0;	//Переключатель рандомного отражения мячей от платформы
	private float fUseSpell_RandomDirect_Time;//Время работы заклинания
	
	void Start () 
	{
		//Сбрасываем ссылку на приклеенный мяч
		mGlueBall = null;
		//Запоминаем текущую позицию платформы
		playerPosition = gameObject.transform.position;
		
		//Запоминаем размер массива платформы
		iNumBat = str_PlayerBat.Length;
		
		//Включаем текущий маштаб платформы
		ChangeBat ();
		
		//Выключаем и очищаем партиклы "темного облака"
		if (m_DarkCloud != null)
			m_DarkCloud.Stop ();
		
		// Stop halts emission, Clear removes particles already alive, so nothing from a previous
		// run stays on screen.
		if (m_DarkCloud != null)
			m_DarkCloud.Clear ();
		
		//Выключаем и очищаем партиклы "зеленого облака"
		if (m_GreenFog != null)
			m_GreenFog.Stop ();
		
		if (m_GreenFog != null)
			m_GreenFog.Clear ();
		
		if (m_BlueFog != null)
			m_BlueFog.Stop ();
		
		if (m_BlueFog != null)
			m_BlueFog.Clear ();
	}
	
	void Update () 
	{
		//Запоминаем входящий сигнал контролов
		float mov = 0;
		//Если игра идет нормально
		if (GameParameter.instace.isPlaying == true && GameParameter.instace.pause == false)
		{
			//Если мячи кончились создается новый мяч
			if (GameParameter.instace.iBallCounter < 1 && GameParameter.instace.bReadyToPlay == true)
			{
				// Runs before the life check so that both a new serve and a lost game start from
				// default size, speed and spell state.
				ResetBat();
				
				if (GameParameter.instace.iLifePoint > 0)
				{
					// The life is spent on serving the replacement ball; when lives are already
					// zero the game ends instead.
					GameParameter.instace.iLifePoint --;
					
					SetNewGlueBall();
				}
				else
				{
					GameParameter.instace.isPlaying = false;
					EnvironManager.instace.LoseGame();
				}
				
				// Asks the HUD to refresh lives on the next pass.
				GameParameter.instace.iUpdateHut = 1;
			}
			
			//Преключение между платформами
			if (iCurentBat != GameParameter.instace.iCurentBat)
			{
				// The index in GameParameter is the master copy; pickups and spells change it
				// there, and this brings the visible paddle and colliders into line.
				ChangeBat();
			}
			
			if (GameParameter.instace.iMegaBall == 1)
			{
				// Counts down 20 seconds from the destroyer pickup; SetDestroyerBall(false) also
				// zeroes the timer.
				fMegaBallTime -= Time.deltaTime;
				if (fMegaBallTime < 0)
				{
					GameParameter.instace.iMegaBall = 0;
					SetDestroyerBall(false);
				}
			}
			
			//Запуск вращения платформы
			if (iUseSpell_BatRotate == 1)
			{
				if (iUseSpell_BatRotateDirect == 1)
				{
					fUseSpell_BatRotateValue += 30.0f*Time.deltaTime;
					
					if (fUseSpell_BatRotateValue > fUseSpell_BatRotateValueTo)
					{
						iUseSpell_BatRotateCounter ++;
						fUseSpell_BatRotateValue = fUseSpell_BatRotateValueTo;
						// Each swing aims 5 degrees short of the last on the opposite side: +35,
						// -30, +25, -20 and so on, with speed held at 30 degrees per second.
						fUseSpell_BatRotateValueTo = -35.0f + (iUseSpell_BatRotateCounter*5.0f);
						iUseSpell_BatRotateDirect = 0;
					}
				}
				else
				{
					fUseSpell_BatRotateValue -= 30.0f*Time.deltaTime;
					
					if (fUseSpell_BatRotateValue < fUseSpell_BatRotateValueTo)
					{
						iUseSpell_BatRotateCounter ++;
						fUseSpell_BatRotateValue = fUseSpell_BatRotateValueTo;
						fUseSpell_BatRotateValueTo = 35.0f - (iUseSpell_BatRotateCounter*5.0f);
						iUseSpell_BatRotateDirect = 1;
					}
				}
				// Nine completed swings end the rocking and snap the angle back to zero; the last
				// rotation below then applies that zero.
				if (iUseSpell_BatRotateCounter == 9)
				{
					iUseSpell_BatRotate = 0;
					fUseSpell_BatRotateValue = 0.0f;
				}
				transform.rotation = Quaternion.AngleAxis(fUseSpell_BatRotateValue, Vector3.up);
			}
		//Использование заклинания: минимального мяча
			if (iUseSpell_MinBall == 1)
			{
				fUseSpell_MinBall_Time -= Time.deltaTime;
				if (fUseSpell_MinBall_Time < 0)
				{
					iUseSpell_MinBall = 0;
				}
			}
			
			//Использование заклинания: рандомного размера платформы
			if (iUseSpell_RandomSize > 0)
			{
				fUseSpell_RandomSize_Time -= Time.deltaTime;
				fUseSpell_RandomSize_Counter += Time.deltaTime;
				
				// The size steps one index every half second, giving about twenty steps over the
				// ten-second spell.
				if (fUseSpell_RandomSize_Counter > 0.5f)
				{
					//Проверяем по какому циклу движутся платформы
					if (iUseSpell_RandomSize == 1)	//Когда движемся по убывающей
					{
						GameParameter.instace.iCurentBat--;
						//При результирующем выходе за пределы изменения маштаба, меняем их в обратном порядке
						if(GameParameter.instace.iCurentBat < 1)
						{
							// Once the index drops below 1 (to 0) the sweep turns back upward.
							GameParameter.instace.iCurentBat = 0;
							iUseSpell_RandomSize = 2;
						}
					}
					//Когда движемся по возрастающей
					else
					{
						// The upward sweep turns at the largest index, iNumBat - 1; with five
						// sizes the index bounces 2,1,0,1,2,3,4,3 and so on.
						int iMaxBat = iNumBat - 1;
						GameParameter.instace.iCurentBat ++;
						if (GameParameter.instace.iCurentBat >= iMaxBat)
						{
							GameParameter.instace.iCurentBat = iMaxBat;
							iUseSpell_RandomSize = 1;
						}
					}
					
					fUseSpell_RandomSize_Counter = 0;
				}
				
				//Если заклинание закончилось, возвращаем все в исходное положение
				if (fUseSpell_RandomSize_Time < 0)
				{
					iUseSpell_RandomSize = 0;
					// On expiry the size returns to the default index 2, not to the size held
					// before the spell.
					GameParameter.instace.iCurentBat = 2;
				}
			}
			//Использование заклинания: темное облацо
			if (iUseSpell_DarkCloud == 1)
			{
				fUseSpell_DarkCloud_Time -= Time.deltaTime;
				if (fUseSpell_DarkCloud_Time < 0)
				{
					iUseSpell_DarkCloud = 0;
					//Выключаем частицы темного облачка
					if (m_DarkCloud != null)
						m_DarkCloud.Stop ();
				}
			}
			
			//Использование заклинания: рандомного миражения мячей
			if (iUseSpell_RandomDirect == 1)
			{
				fUseSpell_RandomDirect_Time -= Time.deltaTime;
				if (fUseSpell_RandomDirect_Time < 0)
				{
					iUseSpell_RandomDirect = 0;
				}
			}
			//Тайный зеленый эффект
			if (i_GreenFog_Use == 1)
			{
				f_GreenFog_Time -= Time.deltaTime;
				if (f_GreenFog_Time < 0)
				{
					i_GreenFog_Use = 0;
					if (m_GreenFog != null)
						m_GreenFog.Stop ();
				}
			}
			//Тайный синий эффект
			if (i_BlueFog_Use == 1)
			{
				f_BlueFog_Time -= Time.deltaTime;
				if (f_BlueFog_Time < 0)
				{
					i_BlueFog_Use = 0;
					if (m_BlueFog != null)
						m_BlueFog.Stop ();
				}
			}
			
		//Если есть входящий сигнал в тачах ИЛИ в мыши
			if (Input.touchCount > 0)
				mov = Input.touches[0].position.x > Screen.width / 2f ? 1 : -1;
			else
				mov = Input.GetAxis("Mouse X");
			
		//Если нажатие на отпускание мяча
			if (Input.GetButtonDown ("Fire1"))
			{
				if(GlueBall)
				{
					// Only the glued ball is launched; pressing without a glued ball just leaves
					// the flag cleared.
					mGlueBall.GetComponent<BallScript>().AddBatForse();
				}
				GlueBall = false;
			}	
		}
		
		//Возврат платформы
		if (GameParameter.instace.bBatReturn == true)
		{
			// Return takes two seconds for the factor to reach 1; because the Lerp also starts
			// from the already moved position each frame, the paddle eases toward zero faster than
			// linearly.
			GameParameter.instace.fBatReturnTime += 0.5f*Time.deltaTime;
			
			if (GameParameter.instace.fBatReturnTime > 1f)
			{
				GameParameter.instace.fBatReturnTime = 1f;
				GameParameter.instace.bBatReturn = false;
			}
			playerPosition.x = Mathf.Lerp(playerPosition.x, 0, GameParameter.instace.fBatReturnTime);
		}
		
		//Вычисление текущих границ платформы
		fCurentGameFieldBound = fGameFieldBound - str_PlayerBat[GameParameter.instace.iCurentBat].fBatSize/2;

		// Input is applied after the return step, so the player can still move during a return.
		playerPosition.x += mov * playerVelocity * Time.deltaTime;
		
		//Ограничение скрости по длинне игрового поля
		if(playerPosition.x > fCurentGameFieldBound)
			playerPosition.x = fCurentGameFieldBound;
		
		if(playerPosition.x < -fCurentGameFieldBound)
			playerPosition.x = -fCurentGameFieldBound;
		
		// The global shift is added only for display; playerPosition stays in field-local
		// coordinates so the bounds remain valid.
		transform.position = playerPosition + GameParameter.instace.vGlobalShift; //Координаты платформы игрока
		
		GameParameter.instace.vBatGlobalPos = transform.position;//Передаем координаты платформы в глоб. пременную
		
		//Если прикленный шарик существует, его положение равно положению бита, но смещенное к вершине платформы
		if (GameParameter.instace.iBallCounter != 0)
		{
			// The glued ball follows the paddle, pushed forward by fGlueBallShiftZ so it sits on
			// the front edge.
			if(GlueBall)
			{
				Vector3 temp = transform.position;
				temp.z += fGlueBallShiftZ;
				mGlueBall.transform.position = temp;
			}
		}
	}
	
	//Обработка движения мяча при коллизии с платформой
	void OnCollisionEnter (Collision collision)
	{
		Vector3 touchPoint = Vector3.zero;
		
		// Offset of the first contact from the paddle centre; only x is used to choose the bounce
		// angle.
		touchPoint = collision.contacts[0].point - transform.position;	//Определяем точку к ататаки. - разница между точкой атаки и платформой.
		
		//Если используется заклинание: РАНДОМНОГО НАПРАВЛЕНИЯ от платформы
		if (iUseSpell_RandomDirect == 1)
		{
			//Определяем длинну платформы
			float fBatSize = str_PlayerBat[GameParameter.instace.iCurentBat].fBatSize;
			//Получаем случайное значение в пределах длинны платформы
			float f_RndTouch = Random.Range(0f, fBatSize);
			//Из полученного числа вычитаем половину длинны платформы, что делает запланированный результат зависимым от длинны платформы
			f_RndTouch = f_RndTouch - fBatSize/2;
			//получаем новый вектор атаки изменив знак
			touchPoint.x = -f_RndTouch;
		}
		
		// nx is the hit offset normalised by the paddle half-scale and nz = sqrt(1 - nx²), giving
		// a unit direction. Example: half-length 2 with step 0.5 gives scale 4; a hit 2 units
		// right gives nx 0.5 and nz about 0.87. An offset beyond the scale makes nz NaN.
		float nx = touchPoint.x/fCurentBatScale;	//Получаем координаты в зависимости от маштаба платформы
		float nz = 1 - nx*nx;						//Получаем координаты в зависимости от маштаба платформы
		nz = Mathf.Sqrt(nz);							//Получаем координаты в зависимости от маштаба платформы
		collision.rigidbody.GetComponent<BallScript>().AddDirectForse(nx,nz);	//Определяем в какую сторону будет двигаться мяч.
		
		//Если используется заклинание: ТОНКИЙ МЯЧ. Уменьшаем размер и, отключаем мясочсжигатель.
		if (iUseSpell_MinBall == 1)
		{
			// Each ball that bounces while the spell is active shrinks to 0.25 and loses destroyer
			// mode.
			collision.rigidbody.GetComponent<BallScript>().ChangeSize(0.25f);
			collision.rigidbody.GetComponent<BallScript>().SetDestroyerBall(false);
		}
		
		//Проигрываем звук, при касании мяча и платформы.
		SoundManager.instance.PlaySound(enumSoundType.SOUND_BALL_TO_BAT);
	}

	//Обработка получения бонусов и заклинаний платформой игрока.
	void OnTriggerEnter(Collider col)
	{
		//BONUS
		if (col.tag == "Bonus")
		{
			// The type is kept in a field because GetBonus takes no parameters and reads it from
			// there.
			en_CurentBonusType = col.gameObject.GetComponent<Bonus>().en_BonusType;	//Получаем значение ПЕРЕЧИСЛЕНИЯ
			
			col.gameObject.GetComponent<Bonus>().GetBonus();// Играем эффект подбора бонуса
			GetBonus();
		}
		//SPELL
		if(col.tag == "Spell")
		{
			col.gameObject.GetComponent<SpellUnit>().ApplySpell();
			GetSpell(col.gameObject.GetComponent<SpellUnit>().en_SpellType);
		}
	}

	//Функция определяет маштаб платформы основываясь на значении переменной полученной из обработки получения бонусов
	void ChangeBat ()
	{
		//Устанавливаем текущий маштаб
		iCurentBat = GameParameter.instace.iCurentBat;
		
		//Выключаем все не текущие платформы, что бы по сцене двигалась только они
		for (int i=0; i<iNumBat; i++)
		{
			if(i != GameParameter.instace.iCurentBat)
			{
				// Only the paddle model for the current index stays active.
				str_PlayerBat[i].m_Bat.SetActive(false);
			}
			else
			{
				str_PlayerBat[i].m_Bat.SetActive(true);
			}
		}
		
		//Изменяем размер колайдеров, основного и дополнительного, таким образом, что размер мяча совпадал с размером платформы по оси Х
		BoxCollider pc = GetComponent<BoxCollider>();
		Vector3 temp = pc.size;
		// Both colliders take the current paddle length on x so hits match the visible model.
		temp.x = str_PlayerBat[GameParameter.instace.iCurentBat].fBatSize;
		pc.size = temp;
		
		temp = m_AdditCollider.size;
		temp.x = str_PlayerBat[GameParameter.instace.iCurentBat].fBatSize;
		m_AdditCollider.size = temp;
		
		//Определяем маштаб в зависимости от длинны платформы
		fCurentBatScale = (str_PlayerBat[GameParameter.instace.iCurentBat].fBatSize*0.5f)/fCurentBatScaleStep;

	}
	
	//Функция приклеивания мяча к платформе
	public void SetNewGlueBall()
	{
		Vector3 tpos = transform.position;
		tpos.z += fGlueBallShiftZ;
		
		//Создание и иницилизация мяча
		mGlueBall = (GameObject)Instantiate(mBallPrefab, tpos, Quaternion.identity);
		//Приклейка мяча к платформе
		GlueBall = true;
	}
	
	//Функция, удаляющая существующие мячи, основывается на тэгах. 
	//Использовалась с целью создания чистоты на игровом поле перед стартом
	//Tag "Ball"
	public void DeleteAllBall()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("Ball");
		
		foreach(GameObject currentBalls in go)
		{
			Destroy(currentBalls);
		}
		
		// The counter is zeroed directly here, not by the destroyed balls.
		GameParameter.instace.iBallCounter = 0;
		GlueBall = false;
	}
	
	//Функция, удаляющая существующие бонусы, основывается на тэгах. 
	//Использовалась с целью создания чистоты на игровом поле перед стартом
	//Tag "Bonus"
	public void DeleteAllBonus()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("Bonus");
		
		foreach(GameObject currentBonus in go)
		{
			Destroy(currentBonus);
		}
	}
	
	//Функция, удаляющая существующие заклинания, основывается на тэгах. 
	//Использовалась с целью создания чистоты на игровом поле перед стартом
	//Tag "Spell"
	public void DeleteAllSpell()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("Spell");
		
		foreach(GameObject currentSpell in go)
		{
			Destroy(currentSpell);
		}
	}

	//Функция применения полученных бонусов	
	private void GetBonus()
	{
		switch(en_CurentBonusType)
		{
		case enum_Bonus.BONUS_MIN_SIZE:
			GameParameter.instace.iCurentBat --;
			if (GameParameter.instace.iCurentBat < 0)
			{
				GameParameter.instace.iCurentBat = 0;
			}
			break;
			
		case enum_Bonus.BONUS_MAX_SIZE:
			GameParameter.instace.iCurentBat ++;
			if (GameParameter.instace.iCurentBat == iNumBat)
			{
				GameParameter.instace.iCurentBat = iNumBat -1;
			}
			break;
			
		case enum_Bonus.BONUS_SPEED_MIN:
			GameParameter.instace.fBallSpeed -= 3f;
			// Factor passed to every live ball; 0.7 slows, and at the floor of 4 it is 1 so
			// current balls keep their speed.
			fBallSpeedChange = 0.7f;
			if (GameParameter.instace.fBallSpeed < 4)	//Ограничение 4
			{
				GameParameter.instace.fBallSpeed = 4;
				fBallSpeedChange = 1;
			}
				ChangeBallSpeed ();
			break;
			
		case enum_Bonus.BONUS_SPEED_MAX:
			GameParameter.instace.fBallSpeed += 3f;
			// No upper limit here, unlike the floor of 4 when slowing.
			fBallSpeedChange = 1.4f;
				ChangeBallSpeed ();
			break;
			
		case enum_Bonus.BONUS_LIFE:
			GameParameter.instace.iLifePoint ++;
			// Lives are capped at the starting count iLaunchLife.
			if(GameParameter.instace.iLifePoint > GameParameter.instace.iLaunchLife)
			{
				GameParameter.instace.iLifePoint = GameParameter.instace.iLaunchLife;
			}
			GameParameter.instace.iUpdateHut = 1;
			break;
			
		case enum_Bonus.BONUS_COIN:
			GameParameter.instace.iCoins ++;
			GameParameter.instace.iUpdateHut = 1;
			break;
			
		case enum_Bonus.BONUS_BALL_DOUBLE:
			GameObject[] go = GameObject.FindGameObjectsWithTag("Ball");
			
			GameObject temp;
			// Each ball found gets one copy at its position, so the count doubles; the new balls
			// are not destroyer balls.
			foreach(GameObject currentBall in go)
			{
				temp = (GameObject)Instantiate(mBallPrefab, currentBall.transform.position, Quaternion.identity);
				temp.GetComponent<BallScript>().AddRandomForce();
				
			}
			break;
			
		case enum_Bonus.BONUS_BALL_DESTROYER:
			GameParameter.instace.iMegaBall = 1;
			
				// SetDestroyerBall zeroes fMegaBallTime, so the timer must be set after the call.
				SetDestroyerBall(true);
				fMegaBallTime = 20;
			break;
			
		case enum_Bonus.BONUS_BALL_MIN:
			GameParameter.instace.fBallSize = 0.25f;
			
			// Resizing a ball also switches off destroyer mode.
			SetDestroyerBall(false);
				ChangeBallSize ();
			break;
			
		case enum_Bonus.BONUS_BALL_MAX:
			GameParameter.instace.fBallSize = 0.65f;
			
			SetDestroyerBall(false);
				ChangeBallSize ();
			break;
			
		default:
			break;
		}
		
		// Applies any size index change at once instead of waiting for the check in Update.
		ChangeBat ();
	}
	
	public void ResetBat()
	{
		// Defaults for a fresh serve: middle size index 2, speed 10, ball size 0.4. The rocking
		// spell is not reset here.
		GameParameter.instace.iCurentBat = 2;
		GameParameter.instace.fBallSpeed = 10;
		GameParameter.instace.fBallSize = 0.4f;
		
		GameParameter.instace.iMegaBall = 0;
		
		//Заклинания
		iUseSpell_MinBall = 0;
		
		iUseSpell_RandomSize = 0;
		
		iUseSpell_DarkCloud = 0;
		
		//Выключаем и очищаем партиклы "темного облака"
		if (m_DarkCloud != null)
			m_DarkCloud.Stop ();
		
		if (m_DarkCloud != null)
			m_DarkCloud.Clear ();
		
		//Выключаем и очищаем партиклы "зеленого облака"
		if (m_GreenFog != null)
			m_GreenFog.Stop ();
		
		if (m_GreenFog != null)
			m_GreenFog.Clear ();
		
		if (m_BlueFog != null)
			m_BlueFog.Stop ();
		
		if (m_BlueFog != null)
			m_BlueFog.Clear ();
		
		i_GreenFog_Use = 0;
		f_GreenFog_Time = 0.0f;
		
		i_BlueFog_Use = 0;
		f_BlueFog_Time = 0.0f;
		
		//Выключетель рандомного миражения мячей
		iUseSpell_RandomDirect = 0;
		
		ChangeBat ();
	}
	
	//Функция изменения скорости всех текущих мячей
	public void ChangeBallSpeed()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("Ball");

		foreach(GameObject currentBall in go)
		{
			currentBall.GetComponent<BallScript>().ChangeSpeed(fBallSpeedChange);
		}
	}
	
	//Функция изменения размера всех текущих мячей
	public void ChangeBallSize()
	{
		GameObject[] go = GameObject.FindGameObjectsWithTag("Ball");
		
		foreach(GameObject currentBall in go)
		{
			currentBall.GetComponent<BallScript>().ChangeSize(GameParameter.instace.fBallSize);
		}
	}
		
	//Функция изменения режима мясоожигателя в текущих мячах
	public void SetDestroyerBall (bool b_CurentState)
	{
		// Resets the destroyer timer whether the mode is turned on or off; callers that enable it
		// set the time afterwards.
		fMegaBallTime = 0;
		GameObject[] go = GameObject.FindGameObjectsWithTag("Ball");
		
		foreach(GameObject currentBall in go)
		{
			currentBall.GetComponent<BallScript>().SetDestroyerBall(b_CurentState);
		}
	}

	//АКТИВАЦИЯ ЗАКЛИНАНИЙ
	//Внутриигровые заклинанич с активацией через запуск мяча платоформой
	public void GetSpell(EnumSpellType en_CurentSpellType)
	{
		switch (en_CurentSpellType)
		{
			//Раскачивает платформу из стороны в сторону
			case EnumSpellType.SPELL_BAT_ROTATE:
				
				// Picks which side the rocking starts toward.
				int randBatWay = Random.Range(0, 2);
			
				iUseSpell_BatRotate = 1;
				iUseSpell_BatRotateDirect = 1;
				fUseSpell_BatRotateValue = 0.0f;
				fUseSpell_BatRotateValueTo = 35.0f;
				iUseSpell_BatRotateCounter = 0;

				if(randBatWay == 0)
				{
					iUseSpell_BatRotateDirect = -1;
					fUseSpell_BatRotateValueTo = -35.0f;
				}
				
				iUseSpell_BatRotateCounter = 0;
				break;
				
			//Уменьшает размер платформы на одну ступень
			case EnumSpellType.SPELL_BAT_SIZE_MIN:
					GameParameter.instace.iCurentBat --;
					if (GameParameter.instace.iCurentBat < 0)
					{
						GameParameter.instace.iCurentBat = 0;
					}			
				break;
				
			//Делает мячи минимального размера на 10 секунд
			case EnumSpellType.SPELL_MIN_BALL:
				iUseSpell_MinBall = 1;
				fUseSpell_MinBall_Time = 10;
				//Запускаем партиклы "зеленого эффекта"
				if (m_GreenFog != null)
					m_GreenFog.Simulate(10, false, true);
				
				if (m_GreenFog != null)
						m_GreenFog.Play();
				// The fog timer matches the spell timer so the effect stops when the spell ends.
				i_GreenFog_Use = 1;
				f_GreenFog_Time = 10;
				break;
				
			//Меняет размер платформы в течение 10 секунд
			case EnumSpellType.SPELL_BAT_SIZE_RANDOM:
				iUseSpell_RandomSize = 1;
				fUseSpell_RandomSize_Time = 10;
				
			//Запускаем партиклы "Синего эффекта" на 10 секунд
				if (m_BlueFog != null)
					m_BlueFog.Simulate(10, false, true);
				
				if (m_BlueFog != null)
					m_BlueFog.Play();
				i_BlueFog_Use = 1;
				f_BlueFog_Time = 10;
				break;
				
				
			//Запускаем эффект "темного облака" на 10 секунд
			case EnumSpellType.SPELL_DARK_CLOUD:
				iUseSpell_DarkCloud = 1;
				fUseSpell_DarkCloud_Time = 10;
				
				//Проверяем частицы и перезапускаем их
				if (m_DarkCloud != null)
					m_DarkCloud.Simulate(10, false, true);
				
				if (m_DarkCloud != null)
					m_DarkCloud.Play();
				break;
				
			//Включает "случайное направление мяча" для всех мячей во время игры
			case EnumSpellType.SPELL_RANDOM_DIRECT:
				iUseSpell_RandomDirect = 1;
				fUseSpell_RandomDirect_Time = 15;
				
//Запускаем партиклы "Зеленого эффекта" на 15 секунд
				if (m_GreenFog != null)
					m_GreenFog.Simulate(15, false, true);
				
				if (m_GreenFog != null)
					m_GreenFog.Play();
				i_GreenFog_Use = 1;
				// Shares the green fog with the small-ball spell; whichever was cast last sets the
				// remaining time.
				f_GreenFog_Time = 15;
				break;
			
			default:
				break;
		}
		// Applies a size index change from a spell at once.
		ChangeBat ();
	}
}
