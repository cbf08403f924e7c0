/*
 * Runs a timed level: the active gun is spawned at a marker, the first touch opens the level UI
 * (and, on level 2, plays every tween path), and once StartGame is called the timer counts up each
 * frame. UPdTanks rechecks the tanks; when all are dead, the run stops, the lowest time per level
 * is saved in PlayerPrefs and the time is posted to a board named by level.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;

public class TimeLevelController : MonoBehaviour
{
	public static TimeLevelController init;
	[SerializeField]
	private Tank_Controller[] targets; 
	[SerializeField]
	private ObscuredFloat timer; 
	[SerializeField]
	private Transform gunPosition;

	public byte levelID;

	private bool gameOn;

	private bool touch;

	private bool gameEnded;

	void Awake()
	{
	}

	void Start()
	{
		init = this;
		targets = FindObjectsOfType<Tank_Controller>();
		Core.playCountAds++;
		// Gun pools are keyed by the active gun index plus 1000, e.g. gun 2 reads pool 1002.
		int _gunIndex = Core.GetActiveGun() + 1000;
		GameObject proj = FastPoolManager.GetPool(_gunIndex).FastInstantiate();
		proj.transform.position = gunPosition.position;
		proj.transform.rotation = gunPosition.rotation;

		GUI_Controller.init.UpdateTargets(targets.Length);
		GUI_Controller.init.HideControllers();
	}

	void Update()
	{
		if (gameEnded)
			return;
		if(!touch)
		{
			if (Input.touchCount > 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					if (levelID == 2)
					{
						var _tweenPath = FindObjectsOfType<DOTweenPath>();
						for (int i = 0; i < _tweenPath.Length; i++)
						{
							_tweenPath[i].DOPlay();
						}
					}
					GUI_Controller.init.LoadTimeLevel();
					touch = true;
				}
			}
			return;
		}
		// After the touch, timing still waits for StartGame.
		if (!gameOn)
			return;
		timer += Time.deltaTime;
		GUI_Controller.init.UpdateTimer(timer);
	}

	public void StartGame()
	{
		gameOn = true;
	}

	public void UPdTanks()
	{
		int _countActive = 0;
		for (int i = 0; i < targets.Length; i++)
		{
			// _countActive counts dead tanks, so 3 of 3 dead ends the level.
			if (targets[i].death)
				_countActive++;
		}
		GUI_Controller.init.UpdateTargets(targets.Length, _countActive);
		if (_countActive >= targets.Length)
		{
			// Set before the one-second delay so Update stops adding time and the shown time is
			// final.
			gameEnded = true;
			StartCoroutine(ShowEndGameMenu());
		}
	}

	IEnumerator ShowEndGameMenu()
	{
		yield return new WaitForSeconds(1);
		GUI_Controller.init.ShowEndGameMenuTimeLevel(timer);
		// Lower is better: a stored 42.5 is replaced by 40.1 but not by 45.
		if (!PlayerPrefs.HasKey("TimeLevel" + levelID) || timer < PlayerPrefs.GetFloat("TimeLevel" + levelID))
		{
			PlayerPrefs.SetFloat("TimeLevel" + levelID, timer);
		}

		string _nameForBoard = string.Empty;
		switch (levelID)
		{
		case 0:
			_nameForBoard = "Easy";
			break;
		case 1:
			_nameForBoard = "Medium";
			break;
		case 2:
			_nameForBoard = "Hard";
			break;
		}
		StartCoroutine(BD_Controller.init.PostScores(_nameForBoard, timer));
		GUI_Controller.init.ShowHideControlls(false);
	}

	public void AddTime(float _t)
	{
		GUI_Controller.init.AddExtraSeconds(_t);
		timer += _t;
	}

}
