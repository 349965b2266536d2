/*
 * Slides two win-plan panels over the screen. ShowPayTable saves the start button's state and
 * opens with winPlan1, and ShowWinplan slides the current panel down. While the state is Shown,
 * Update follows mouse drags over layer-9 colliders and locks each drag to one axis. OnDragEnded
 * then switches panels through PositionWinPlans, hides them through HideWinplan, or snaps them
 * back. The Showing state marks a running animation, and Update ignores input while it is set.
 * Thirty seconds after opening or switching, winPlan2 switches back to winPlan1, and winPlan1
 * hides.
 */
using UnityEngine;
using System.Collections;

public class PayTable : MonoBehaviour
{
	private static PayTable _instance;

	public static PayTable instance
	{
		get { return _instance; }
	}

	public GameObject winPlan1;
	public GameObject winPlan2;
	public GameObject[] winPlanBorders;
	public GameObject swipeAssist;

	public enum PayTableState { Hidden, Showing, Shown }
	PayTableState state;

	float offsetX;
	float offsetY;

	Vector2 lastMousePosition;
	Vector2 lastDiff;
	Vector2 diffSum;
	bool? horizontal;

	GameObject currentWinPlan;
	GameObject otherWinPlan;

	float screenX;

	bool swipeAssistShown;

	float timeOut;

	bool startButtonWasDisabled;
	bool startButtonWasVisible;

	void Awake()
	{
		// A second instance only logs a message, and the newest instance still replaces _instance.
		if (_instance != null)
		{
			Debug.Log("Create only one of this script!!!");
		}
		_instance = this;
	}

	/// <summary>
	/// Counts Showing as shown, so a table that is still sliding in reports true.
	/// </summary>
	public bool isShown { get { return state == PayTableState.Shown || state == PayTableState.Showing; } }

	void Start()
	{
		// This is 768 times the aspect ratio. For example, 16/9 gives about 1365, while 4/3 gives
		// 1024, which is raised to the 1156 floor.
		screenX = 768.0f * Camera.main.aspect;
		if (screenX < 1156) screenX = 1156;
	}

	void Update()
	{
		if (Startup.shown)
		{
			return;
		}

		// Input is ignored while an animation coroutine runs, so a drag cannot fight it.
		if (state == PayTableState.Hidden || state == PayTableState.Showing)
		{
			return;
		}

		Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		if (Input.GetMouseButtonDown(0))
		{
			// The first touch hides the swipe hint for good.
			if (swipeAssist.activeSelf)
			{
				swipeAssistShown = true;
				swipeAssist.SetActive(false);
			}
			lastMousePosition = touchPos;
			horizontal = null;
			diffSum = Vector2.zero;
		}
		else if (Input.GetMouseButton(0))
		{
			// A zero-direction raycast acts as a point test against colliders on layer 9 only.
			RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, Mathf.Infinity, 1 << 9);
			if (hit.collider != null)
			{
				lastDiff = touchPos - lastMousePosition;
				if (horizontal == null)
				{
					diffSum += lastDiff;
					// The axis is locked once either sum passes 10. For example, a sum of (12, 5)
					// locks horizontal and (4, -11) locks vertical. The move that crosses the
					// limit is applied in the same frame.
					if (Mathf.Abs(diffSum.x) > 10 || Mathf.Abs(diffSum.y) > 10)
					{
						if (Mathf.Abs(diffSum.x) > Mathf.Abs(diffSum.y))
						{
							horizontal = true;
						}
						else
						{
							horizontal = false;
						}
					}
				}
				
				if (horizontal == true)
				{
					offsetX += lastDiff.x;
					currentWinPlan.transform.localPosition = new Vector3(offsetX, 0, 0);
					// The other panel stays one screenX away on the opposite side, so it slides in
					// behind the current one.
					otherWinPlan.transform.localPosition = new Vector3(offsetX + (offsetX > 0 ? -screenX : screenX), 0, 0);
				}
				else if (horizontal == false)
				{
					offsetY += lastDiff.y;
					// The panel can only be pushed upward out of view, never below its resting
					// position of 0.
					if (offsetY < 0) offsetY = 0;
					currentWinPlan.transform.localPosition = new Vector3(0, offsetY, 0);
				}
			}
			else
			{ // Out of bounds, position WinBlan according to what we've get so far
				// The drag ends when the pointer leaves the layer. The coroutine started there
				// sets Showing at once, so later frames return early.
				OnDragEnded();
			}
			lastMousePosition = touchPos;
		}

		if (Input.GetMouseButtonUp(0))
		{
			// Only a release over the area settles the panels. The axis is cleared either way.
			RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, Mathf.Infinity, 1 << 9);
			if (hit.collider != null)
			{
				OnDragEnded();
			}

			horizontal = null;
		}

		timeOut += Time.deltaTime;
		// timeOut is only reset on opening or switching, so drags do not delay this.
		if (timeOut > 30.0f)
		{
			if (currentWinPlan == winPlan2)
			{
				SwitchWinPlans();
			}
			else
			{
				HidePayTable();
			}
		}
	}

	/// <summary>
	/// 100 units is the limit on both axes. For example, an offsetX of 150 or -150 switches panels,
	/// 60 snaps back, and an offsetY of 120 hides the table. An undecided axis does nothing.
	/// </summary>
	void OnDragEnded()
	{
		if (horizontal == true)
		{
			if (offsetX > 100)
			{
				StartCoroutine(PositionWinPlans(true));
			}
			else if (offsetX < -100)
			{
				StartCoroutine(PositionWinPlans(true));
			}	
			else
			{
				StartCoroutine(PositionWinPlans(false));
			}
		}
		else if (horizontal == false)
		{
			if (offsetY > 100)
			{
				StartCoroutine(HideWinplan());
			}
			else
			{
				StartCoroutine(ShowWinplan());
			}
		}
	}

	public void ShowPayTable()
	{
		// These are saved before the button is forced on, and HideWinplan restores them.
		startButtonWasDisabled = UIManager.instance.btn_Start.isDisabled;
		startButtonWasVisible = UIManager.instance.btn_Start.gameObject.activeSelf;

		UIManager.instance.btn_Start.OnEnabled();
		UIManager.instance.btn_Start.gameObject.SetActive(true);

		gameObject.SetActive(true);

		// The animation only starts from Hidden, so calling while shown just re-enables the
		// button.
		if (state == PayTableState.Hidden)
		{
			StartCoroutine(ShowPayTableEx());
		}
	}

	public Coroutine HidePayTable()
	{
		// Returns null when there is nothing to hide.
		if (state == PayTableState.Shown || state == PayTableState.Showing)
		{
			return StartCoroutine(HideWinplan());
		}
		return null;
	}

	public Coroutine SwitchWinPlans()
	{
		if (state == PayTableState.Shown)
		{
			return StartCoroutine(PositionWinPlans(true));
		}
		return null;
	}

	IEnumerator ShowPayTableEx()
	{
		timeOut = 0;

		currentWinPlan = winPlan1;
		otherWinPlan = winPlan2;

		state = PayTableState.Showing;
		winPlan1.SetActive(true);
		winPlan2.SetActive(true);
		winPlan2.transform.localPosition = new Vector3(screenX, 0, 0);
		// Starts 768 units above its resting place, so ShowWinplan slides it down.
		winPlan1.transform.localPosition = new Vector3(0, 768, 0);
		yield return StartCoroutine(ShowWinplan());
	}

	IEnumerator PositionWinPlans(bool mustSwitch)
	{
		// The timeout calls SwitchWinPlans with offsetX at 0. Nudging it to 0.1 lets mustSwitch
		// take the +screenX branch; with 0, neither branch would match.
		if (offsetX == 0)
		{
			offsetX = 0.1f;
		}

		state = PayTableState.Showing;

		float targetPos = 0;
		// Snapping back moves against the offset's sign. Switching moves with it. For example,
		// offsetX -150 with mustSwitch targets -screenX with direction -1, and the other panel
		// follows at currentPosX + screenX.
		float direction = offsetX > 0 ? -1 : 1;

		if (mustSwitch && offsetX > 0)
		{
			targetPos = screenX;
			direction = 1;
		}
		else if (mustSwitch && offsetX < 0)
		{
			targetPos = -screenX;
			direction = -1;
		}

		float currentPosX = currentWinPlan.transform.localPosition.x;
		// Moves at 2000 units per second until the target is passed, then both panels are set
		// exactly.
		while (direction * (targetPos - currentPosX) > 0)
		{
			currentWinPlan.transform.localPosition = new Vector3(currentPosX, 0, 0);
			if (mustSwitch)
			{
				otherWinPlan.transform.localPosition = new Vector3(currentPosX - screenX * direction, 0, 0);
			}
			else
			{
				otherWinPlan.transform.localPosition = new Vector3(currentPosX + screenX * direction, 0, 0);
			}

			yield return null;
			currentPosX = currentPosX + 2000 * Time.deltaTime * direction;
		}

		currentWinPlan.transform.localPosition = new Vector3(targetPos, 0, 0);
		otherWinPlan.transform.localPosition = new Vector3(targetPos - screenX * direction, 0, 0);

		state = PayTableState.Shown;
		offsetX = 0;
		// Swaps the panel roles. The demo machine only runs while winPlan2 is current.
		if (mustSwitch)
		{
			timeOut = 0;
			GameObject tmp = currentWinPlan;
			currentWinPlan = otherWinPlan;
			otherWinPlan = tmp;

			if (currentWinPlan == winPlan2)
			{
				WinPlanSlotMachine.instance.StartDemo();
			}
			else
			{
				WinPlanSlotMachine.instance.StopDemo();
			}
		}
	}

	IEnumerator HideWinplan()
	{
		// Waits for any running animation to finish, then claims Showing itself.
		if (state == PayTableState.Showing)
		{
			while (state == PayTableState.Showing)
			{
				yield return null;
			}
		}

		state = PayTableState.Showing;

		float currentPosY = currentWinPlan.transform.localPosition.y;
		while (currentPosY < 768)
		{
			currentWinPlan.transform.localPosition = new Vector3(0, currentPosY, 0);
			yield return null;
			currentPosY = currentPosY + 2000 * Time.deltaTime;
		}
		currentWinPlan.transform.localPosition = new Vector3(0, 768, 0);

		if (startButtonWasDisabled) UIManager.instance.btn_Start.OnDisabled();
		UIManager.instance.btn_Start.gameObject.SetActive(startButtonWasVisible);

		state = PayTableState.Hidden;
		offsetY = 0;
		WinPlanSlotMachine.instance.StopDemo();

		// Deactivating the object also stops coroutines started on it.
		gameObject.SetActive(false);
	}

	IEnumerator ShowWinplan()
	{
		state = PayTableState.Showing;
		gameObject.SetActive(true);
		yield return null;

		// Prices are refreshed on every slide-in, including snap-backs after a short vertical
		// drag.
		WinPlan1.instance.UpdatePrices();

		float currentPosY = currentWinPlan.transform.localPosition.y;
		while (currentPosY > 0)
		{
			currentWinPlan.transform.localPosition = new Vector3(0, currentPosY, 0);
			yield return null;
			currentPosY = currentPosY - 2000 * Time.deltaTime;
		}
		currentWinPlan.transform.localPosition = new Vector3(0, 0, 0);
		state = PayTableState.Shown;
		offsetY = 0;

		// Shown only once: fades in to 0.7 over 1 s, holds 3 s, then fades out.
		if (!swipeAssistShown)
		{
			swipeAssist.SetActive(true);
			yield return StartCoroutine(FadeSwipeAssist(0, 0.7f, 1.0f));
			yield return new WaitForSeconds(3.0f);
			yield return StartCoroutine(FadeSwipeAssist(0.7f, 0.0f, 1.0f));
			swipeAssist.SetActive(false);
			swipeAssistShown = true;
		}
	}

	IEnumerator FadeSwipeAssist(float from, float to, float time)
	{
		if (!swipeAssist.activeSelf) yield break;

		float direction = (to - from > 0) ? 1 : -1;
		float alpha = from;

		while (direction * alpha < direction * to)
		{
			swipeAssist.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
			yield return null;
			// Stops if a touch hid the hint partway through the fade.
			if (!swipeAssist.activeSelf) yield break;
			// For example, fading 0 to 0.7 over 1 s with a 0.02 s frame adds 0.014 to alpha.
			alpha = alpha + direction * Time.deltaTime * Mathf.Abs(to - from) / time;
		}

		swipeAssist.GetComponent<Renderer>().material.color = new Color(1, 1, 1, to);
	}
}
