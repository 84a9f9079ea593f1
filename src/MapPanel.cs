/*
 * Drives the scrolling stage map: Start caches every stage object, sizes the camera depth and
 * scroll limits from the screen, and centres the map on the next playable stage. Scrolling always
 * moves this panel to -y while shifting its clip centre to +y, and GoStage then shows only stages
 * near the view and refreshes their status. An optional tour scrolls upward from stage 1, popping
 * each stage in as the scroll position passes it.
 */
using UnityEngine;

public class MapPanel : MonoBehaviour {
	private static MapPanel _instance;
	private GameObject playerObj;
	/// <summary>
	/// Static and mutable; stage loops and range checks use it, while stageNum sizes the array.
	/// </summary>
	public static int STAGE_NUM = 310;
	public const int CAMERA_Z_BASE_DEPTH = 835;
	private UIPanel mapPanel;
	public GameObject contentWrapperObj;
	public int stageNum = STAGE_NUM;
	GameObject[] stages;
	UIPanel _dragPannel;
	private int magicMapYOffset;
	private float yOffMin = 60;
	private float yOffMax = 9798;
	private const int VISIBLE_GAP = 1000;

	public GameObject burstStageLightPrefab;

	bool _touringFlag;
	int _touringStageNum = 1;
	const float TOUR_Y_SPEED = 300;
	float _tourMapYPos = 0;
	const float STAGE_TOUR_TWEEN_TIME = 0.3f;

	
	// Use this for initialization
	void Start () {
		// stageNum sizes the array; several loops run to STAGE_NUM, so it covers STAGE_NUM.
		stages = new GameObject[stageNum];
		

		_instance = this;
		
		for (int i=0;i<stageNum;i++) {
			// Every Stage1 to StageN child must exist under AAATempO, otherwise accessing
			// gameObject on the missing result throws.
			stages[i] = transform.Find("AAATempO").Find("Stage"+(i+1).ToString()).gameObject;
		}

		_dragPannel = GetComponent (typeof(UIPanel)) as UIPanel;
		//player pos
		playerObj = transform.Find("AAATempO").Find("Player-Obj").gameObject;
		UpdateCloudMusk ();

		mapPanel = GetComponent (typeof(UIPanel)) as UIPanel;
		// Clip height is the screen height times the camera size; width 2000 is fixed.
		mapPanel.clipRange=new Vector4(0,0,2000,Screen.height*MyUIRoot.GetInstance().UICameraSize());	

		// Screens taller than 2:3 scale the depth by height: 1080x1920 gives 835 * 1920 * size /
		// 960. Otherwise 534400 is 835 * 640, so wider screens scale by 640 / width instead.
		if(Screen.height*0.6666667f>Screen.width)
		{
			transform.parent.localPosition = new Vector3(0, 0, CAMERA_Z_BASE_DEPTH*(Screen.height*MyUIRoot.GetInstance().UICameraSize())/960.0f);
		}
		else
		{
			transform.parent.localPosition = new Vector3(0, 0, 534400.0f/(Screen.width*MyUIRoot.GetInstance().UICameraSize()));
		}


		
		// Example: 768x1024 has camera size 0.9375, so yOffMin = 1024 * 0.9375 / 2 - 641 = -161
		// and yOffMax = 38490 + 161 = 38651.
		yOffMin = Screen.height*MyUIRoot.GetInstance ().UICameraSize ()/2 - 641;
		yOffMax = 38490 - yOffMin;

		// Centres on the stage after the highest one reached, once the clip range and the clamp
		// limits are set; GoStage clamps a value past STAGE_NUM back to it.
		GoStage (StageManager.HighestStage + 1);

		contentWrapperObj.transform.localPosition = new Vector3(0, magicMapYOffset, 0);

		HideNoNeedStages ();
	}
	
	// Update is called once per frame
	void Update () {
		if (_touringFlag) {
			UpdateMapTourPos();
		}
	}

	/// <summary>
	/// Panel y is minus the scroll position, so pos.y plus it is a stage's distance from the view
	/// centre; stages within 1000 units are enabled and refreshed, the rest disabled.
	/// </summary>
	public void UpdateStageVisibility()
	{
		for (int i=0;i<STAGE_NUM;i++) {
			Vector3 pos = stages[i].transform.localPosition;
			if(Mathf.Abs(pos.y+transform.localPosition.y)>VISIBLE_GAP)
			{
				stages[i].gameObject.SetActive(false);
			}
			else
			{
				stages[i].gameObject.SetActive(true);

				UpdateStageStatus(i+1);
			}
		}
	}

	public void HideNoNeedStages()
	{
		// Starts at Stage(STAGE_NUM + 1) and disables consecutive stages until the first missing
		// name, so a gap in numbering stops the loop.
		for (int i=STAGE_NUM;;i++) {
			if(transform.Find("AAATempO").Find("Stage"+(i+1).ToString())!=null)
				transform.Find("AAATempO").Find("Stage"+(i+1).ToString()).gameObject.SetActive(false);
			else
				break;
		}
	}

	public static MapPanel GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Out-of-range requests fall back to stage 1's object, checked against stageNum rather than
	/// STAGE_NUM.
	/// </summary>
	public GameObject GetStageObject(int targetStage)
	{
		if(targetStage<1 || targetStage>stageNum)
		{
			Debug.Log("MapPanel   GetStageObject  000");
			return stages[0];
		}
		return stages [targetStage - 1];
	}
	
	/// <summary>
	/// Returns the zero vector for stages outside 1 to STAGE_NUM.
	/// </summary>
	public Vector3 GetStagePosition(int targetStage)
	{
		if(targetStage<1 || targetStage>STAGE_NUM)
		{
			Debug.Log("MapPanel   GetStagePosition  000");
			return new Vector3(0, 0, 0);
		}
		return stages [targetStage - 1].transform.localPosition;
	}

	void HideAllStagesBTNs()
	{
		// Missing stage children are skipped rather than ending the loop.
		for(int i=0;i<STAGE_NUM;i++)
		{
			if(transform.Find("AAATempO").Find("Stage"+(i+1).ToString())!=null)
				transform.Find("AAATempO").Find("Stage"+(i+1).ToString()).gameObject.SetActive(false);
			else
				continue;
		}
	}
	
	public void StartTourFromStage1()
	{
		// SetMapY clamps 0 up to yOffMin, while _tourMapYPos itself starts at 0.
		_tourMapYPos = 0;
		SetMapY (0);
		_touringFlag = true;
		_touringStageNum = 1;
	}
	
	/// <summary>
	/// Scrolls 300 units per second; on each frame at most one stage bursts once the scroll
	/// position reaches its y, and touring stops after stage STAGE_NUM.
	/// </summary>
	void UpdateMapTourPos()
	{
		_tourMapYPos += TOUR_Y_SPEED * Time.deltaTime;
		SetMapY (_tourMapYPos);

		if(stages[_touringStageNum-1].transform.localPosition.y <= _tourMapYPos)
		{
			BurstStageN(_touringStageNum);

			_touringStageNum ++;
			if(_touringStageNum > STAGE_NUM)
			{
				_touringFlag = false;
			}
		}
	}

	void BurstStageN(int n)
	{
		GameObject stageObj = transform.Find("AAATempO").Find("Stage"+n.ToString()).gameObject;
		if (stageObj != null) 
		{
			stageObj.SetActive(true);
			// The stage starts at zero scale and the elastic tween grows it to half size; the
			// light is placed 10 units nearer in z.
			stageObj.transform.localScale = new Vector3(0,0,0);
			
			if(burstStageLightPrefab!=null)
			{
				GameObject lightObj = Instantiate(burstStageLightPrefab) as GameObject;
				lightObj.transform.parent = this.transform;
				lightObj.transform.localScale = new Vector3(1,1,1);
				lightObj.transform.localPosition = new Vector3(stageObj.transform.localPosition.x,
				                                               stageObj.transform.localPosition.y,
				                                               stageObj.transform.localPosition.z -10);
			}
			
			iTween.ScaleTo(stageObj, iTween.Hash("scale", new Vector3(0.5f,0.5f,1),
			                                     "time", STAGE_TOUR_TWEEN_TIME, "islocal", true,
			                                     "easetype", iTween.EaseType.easeOutElastic));
		}
	}

	/// <summary>
	/// Clamps to the scroll limits, then moves the panel by -yPos and the clip centre by +yPos, so
	/// the clip window stays over the same screen area while the content scrolls.
	/// </summary>
	void SetMapY(float yPos)
	{
		if (yPos < yOffMin) {
			yPos = yOffMin;
		}
		
		if (yPos > yOffMax) {
			yPos = yOffMax;
		}
		
		transform.localPosition = new Vector3(transform.localPosition.x, -yPos, transform.localPosition.z);
		_dragPannel.clipRange = new Vector4(_dragPannel.clipRange.x,yPos, _dragPannel.clipRange.z, _dragPannel.clipRange.w);
	}
	
	/// <summary>
	/// Targets above STAGE_NUM are clamped down to it; targets below 1 return without moving the
	/// map.
	/// </summary>
	public void GoStage(int targetStage)
	{
		if(targetStage>STAGE_NUM)
		{
			targetStage = STAGE_NUM;
		}
		
		if(targetStage<1 || targetStage>stageNum)
		{
			return;
		}
		
		if(!stages[targetStage-1].gameObject.active)
			stages[targetStage-1].gameObject.SetActive(true);

		float desY;
		Vector3 pos;
		pos = stages [targetStage - 1].transform.localPosition;
		// The stage y is scaled by the content wrapper's y scale, e.g. y 2000 with scale 0.5 gives
		// 1000, before clamping.
		desY = pos.y * contentWrapperObj.transform.localScale.y;
		
		if (desY < yOffMin) {
			desY = yOffMin;
		}
		
		if (desY > yOffMax) {
			desY = yOffMax;
		}
		
		transform.localPosition = new Vector3(transform.localPosition.x,-desY, transform.localPosition.z);		
		_dragPannel.clipRange = new Vector4(_dragPannel.clipRange.x,desY, _dragPannel.clipRange.z, _dragPannel.clipRange.w);

		UpdateCloudMusk ();
		UpdateStageVisibility ();
	}
	
	public void UpdateAllStageStatus()
	{
		// Starts at 0 and includes STAGE_NUM; UpdateStageStatus ignores 0, so stages 1 to
		// STAGE_NUM are refreshed.
		for(int i=0;i<=STAGE_NUM;i++)
		{
			UpdateStageStatus(i);
		}
	}
	
	public void UpdateStageStatus(int stage)
	{
		if(stage < 1 || stage > STAGE_NUM)
			return;


		// Each stage object must carry a StageClickScript.
		StageClickScript stageClickScript = stages [stage - 1].GetComponent(typeof(StageClickScript)) as StageClickScript;

		stageClickScript.UpdateStatus ();

		UpdateCloudMusk ();
	}

	public void UpdateCloudMusk()
	{
	}
}
