/*
 * Runs one trigger step that shows a text message and can attach an interactive task: objects to
 * clear are marked with red glowing circles and fields to visit with green ones, or, when lift
 * targets are given, one object must be moved onto one of those fields. initObjectsOnGlowingFields
 * must run before drawGUI_02, because it sorts the configured fields into glowingObjectsOnRed and
 * glowingFieldsOnGreen. drawGUI_02 then creates the circles and, if a task exists, registers
 * checkFieldFromTask for player tile changes and an update timer that runs updateBlinkingEffect.
 * That timer polls blinkingTask until the task is complete, then closeBlinkingTasks tears
 * everything down and the trigger area under the player is checked again. The circle list,
 * highlight list and visited-field list are shared by these paths, and onCloseActionMessage clears
 * them whenever the window closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionMessage : TriggerAction
{
	public const string HIGHLIGHT_TEXT_SIGN = "#!";
	public List<string> avatarNames;

	public string message;
	public List<Texture2D> avatarTexture;
	public bool withAvatar;
	public bool displayWindow = true;
	/// <summary>
	/// Each entry is {x, z, level}; index 2 selects the GroundLevel in initObjectsOnGlowingFields,
	/// so it must be a valid index into that list.
	/// </summary>
	public int[][] glowingFieldsUnderGameObjects;
	/// <summary>
	/// Objects found on the configured fields; each gets a red circle and highlight flags, and the
	/// task counts them as done once Unity reports them destroyed (equal to null).
	/// </summary>
	public List<GameObject> glowingObjectsOnRed;
	/// <summary>
	/// Configured fields with no object on them; when liftToTarget is non-empty,
	/// initGlowObjectsOnRedANDFieldOnGreen replaces this with the lift targets.
	/// </summary>
	public int[][] glowingFieldsOnGreen;
	/// <summary>
	/// Disjoint groups of adjacent green fields built by mergeFields; stepping on any field of a
	/// group credits the whole group.
	/// </summary>
	public List<int[][]> groupedGreedFields;
	private const float _delayBetweenClickAndCatchingMouseEvents = 1f; //This is variable for waiting 1 second between closing AMessage and listening to click
	public string bottomTriggerText;
	public int typeOfGUI;//Depending on this type we decide about the shape of window
	private FTimer _blinkingTaskTimer = null;
	/// <summary>
	/// Fields as {x, z, level}; when non-empty, the task becomes moving the first red object so
	/// that one of its tiles lands on any of these fields.
	/// </summary>
	public List<int[]> liftToTarget;
	/// <summary>
	/// Green fields already credited; alreadyVisitedFieldsFromTask compares its count with
	/// glowingFieldsOnGreen.Length.
	/// </summary>
	private List<int[]> alreadyVisitedFieldsToAchieveTask;
	/// <summary>
	/// Loaded when the instance is constructed; drawAdditionalVignette stretches it over the whole
	/// screen.
	/// </summary>
	private Texture2D _vignette = (Texture2D)Resources.Load("GUI/vignetteGUI");
	public bool _haveToMakeTaskBeforeNextAction = false;
	public const string ON_CLOSE = "on_close";
	public const string ON_CLOSE_GUI_01 = "on_close_gui_01";
	public const string ON_CLOSE_TRIGGERING_BOX_MESSAGE = "on_close_triggering_box_message";
	/// <summary>
	/// GameElements whose highlight flags were switched on, kept so
	/// onCloseBlinkingShaderEffectOnObject clears exactly those.
	/// </summary>
	private List<GameElement> _blinkingMaterials = null;
	public const int LIFT_TO = 0;
	private GameObject _blockEverythingCollider = null;
	private bool _isEnable01Trigger = false;
	private TriggerController _tController;
	private FTimer _closeTimer = null;
	private GUIStyle _guiStyle4FontHeader;
	private GUIStyle _guiStyle4FontInternalHeader;
	private GUIStyle _guiStyle4FontContent;
	private Texture2D[] _trigger3Window = null;
	private GUIStyle guiStyleColor;
	/// <summary>
	/// Set by initGlowObjectsOnRedANDFieldOnGreen when it creates at least one circle; blinkingTask
	/// treats false as "nothing to do", and closeWindowOrTurnOffDisplayWindowMode uses it to choose
	/// between hiding and closing.
	/// </summary>
	public bool containAtLeastOneBlinkingObjectOrField = false;
	public const int EMPTY = 1;//there will be no display part of GUI
	private List<GameObject> glowingCircles = null;
	public static float triggeredTime = 0;
	/// <summary>
	/// Keeps blinkingEffectShaderAndCircles from creating circles twice; onCloseActionMessage and
	/// initValues set it back to false.
	/// </summary>
	private bool isGlowingModeEnable = false;
	public TriggerWindow _triggerWindow = null;
	private GameObject patternCircleGreen;
	private GameObject patternCircleRed;
	/// <summary>
	/// Two-step close: the first close request while the text is still being revealed only shows
	/// the whole text, and the second one closes.
	/// </summary>
	private bool _isSecondClick = false;
	/// <summary>
	/// Tile count of the first red object when the fields were sorted; in lift mode a different
	/// count is read as the object having been picked up.
	/// </summary>
	private int _initTakenFields;
	/// <summary>
	/// Rounded x and z of the first red object from the previous blinkingTask call, used to skip
	/// the tile checks while it has not moved.
	/// </summary>
	private int[] _lastCheckedField = null;
	/// <summary>
	/// Set by drawGUI_02 so its body runs only once until reset is called.
	/// </summary>
	private bool _itIsAlreadyOnTop = false;

	/// <summary>
	/// This is added for blinking window
	/// </summary>
	public ActionMessage(int id, string name, int type, string description, string action_message, List<string> avatar_names, string bottomTriggerTextParam,int typeOfGUIParam, int[][] objectsForGlowingEffectParam, List<int[]> pLiftToTarget) : base(id, name, type, description)
	{
		_tController = TriggerController.getInstance();
		// Names without a dot get ".png": the text before the first "png" is kept, so "hero" and
		// "heropng" both become "hero.png". An empty name leaves no split entry, so indexing [0]
		// throws. The caller's list is changed in place, because that same list is stored in
		// avatarNames.
		for (int i = 0; i < avatar_names.Count; i++)
		{
			if (avatar_names[i].Contains("."))
				continue;
			avatar_names[i] = avatar_names[i].Split(new string[] { "png" }, System.StringSplitOptions.RemoveEmptyEntries)[0] + ".png";
		}
		_isSecondClick = false;
		liftToTarget = pLiftToTarget;
		initValues();
		alreadyVisitedFieldsToAchieveTask = new List<int[]>();

		this.glowingFieldsUnderGameObjects = objectsForGlowingEffectParam;
		this.typeOfGUI = typeOfGUIParam;
		this.avatarTexture = null;
		this.avatarNames = avatar_names;
		this.message = action_message;
		// Only this constructor sets withAvatar, and containSomeBlinkingTasks requires it, so only
		// messages built this way can start a blinking task.
		this.withAvatar = true;
		this.bottomTriggerText = bottomTriggerTextParam;
	}

	/// <summary>
	/// Overload without avatars or lift targets; withAvatar stays false, so
	/// containSomeBlinkingTasks always returns false for it.
	/// </summary>
	public ActionMessage(int id, string name, int type, string description, string action_message, int typeOfGUIParam, int[][] objectsForGlowingEffectParam) : base(id, name, type, description)
	{
		_tController = TriggerController.getInstance();
		_isSecondClick = false;
		liftToTarget = new List<int[]>();
		avatarNames = new List<string>();
		alreadyVisitedFieldsToAchieveTask = new List<int[]>();

		this.glowingFieldsUnderGameObjects = objectsForGlowingEffectParam;
		initValues();
		this.typeOfGUI = typeOfGUIParam;
		this.avatarTexture = null;
		message = action_message;
		this.withAvatar = false;
	}

	/// <summary>
	/// Fields outside the level are dropped from both lists. The GroundLevel is looked up by
	/// field[2] before the bounds check, so the level index must be valid even for such fields.
	/// </summary>
	public void initObjectsOnGlowingFields(List<GroundLevel> pGroundLevels)
	{
		GroundLevel currentGroundLevel = null;
		List<GameObject> objectsOnRed = new List<GameObject>();
		List<int[]> allFieldsWithoutObject = new List<int[]>();
		LevelGridControl levelGridControl = LevelGridControl.getInstance();
		GameObject foundObject = null;
		foreach (int[] field in glowingFieldsUnderGameObjects)
		{
			currentGroundLevel = pGroundLevels[field[2]];

			if (!levelGridControl.isTileInsideLevel(field[0], field[1]))
				continue;
			
			foundObject = currentGroundLevel.getGameObject(field[0], field[1]);
			if (foundObject != null)
				objectsOnRed.Add(foundObject);
			else //foundObject could be covered by other GameObject
				allFieldsWithoutObject.Add(field);
		}

		glowingFieldsOnGreen = allFieldsWithoutObject.ToArray();
		glowingObjectsOnRed = objectsOnRed;
		// Only the first red object is measured, because lift mode in blinkingTask watches only
		// glowingObjectsOnRed[0].
		if (glowingObjectsOnRed.Count > 0)
			_initTakenFields = LevelGridControl.getInstance().getAllTakenFields(glowingObjectsOnRed[0]).Length;
	}

	/// <summary>
	/// Returns true when a task is still open. Only EMPTY-type windows from the avatar constructor
	/// qualify; any live red object is enough; otherwise blinkingTask is asked, whose true means
	/// "done", hence the negation.
	/// </summary>
	public bool containSomeBlinkingTasks()
	{
		if (typeOfGUI != EMPTY)
			return false;
		if (!withAvatar)
			return false;
		
		foreach (GameObject go in glowingObjectsOnRed)
		{
			if (go != null)
				return true;
		}
		
		return !blinkingTask(_triggerWindow);
	}

	/// <summary>
	/// pPos is {x, z, level}. Example: green fields (2,2,0), (3,2,0) and (7,7,0) form groups
	/// {(2,2,0),(3,2,0)} and {(7,7,0)}; stepping on (3,2,0) credits both fields of the first group,
	/// giving 2 of 3 visited. A field already credited returns at once, so no group is counted
	/// twice.
	/// </summary>
	public void checkIfThisIsFieldFromTask(int[] pPos)
	{
		foreach(int[] allFieldsOutsideGameObject in glowingFieldsOnGreen)
		{
			//if given field is one to achieve from task
			if (allFieldsOutsideGameObject[0] == pPos[0] && allFieldsOutsideGameObject[1] == pPos[1] && pPos[2] == allFieldsOutsideGameObject[2])
			{
				if (listContainsPosition(alreadyVisitedFieldsToAchieveTask, pPos))
					return;

				//find group which is achieved by this struggle
				for (int j = 0; j < groupedGreedFields.Count; j++)
				{
					if (listContainsPosition(new List<int[]>(groupedGreedFields[j]), allFieldsOutsideGameObject))
					{
						//iterate throw found group and destroy blinking circle
						foreach (int[] greenFieldToBeAchieved in groupedGreedFields[j])
						{
							alreadyVisitedFieldsToAchieveTask.Add(greenFieldToBeAchieved);
							destroyGlowingCircle(greenFieldToBeAchieved);
						}
					}
				}
				return;
			}
		}
	}

	/// <summary>
	/// Matches by the truncated world x and z of each circle and ignores the level, then removes
	/// the first match. A group spanning x 2..3 has its circle at x 2.5, which truncates to 2, so
	/// it is found through the field with x 2.
	/// </summary>
	private void destroyGlowingCircle(int[] pPos)
	{
		for (int i = 0; i < glowingCircles.Count; i++)
		{
			if (glowingCircles[i] != null)
			{
				if ((int)(glowingCircles[i].transform.position.x) == pPos[0])
				{
					if ((int)(glowingCircles[i].transform.position.z) == pPos[1])
					{
						GameObject.Destroy(glowingCircles[i]);
						glowingCircles.RemoveAt(i);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Compares x, z and level, so every array passed in needs at least three entries.
	/// </summary>
	private bool listContainsPosition(List<int[]> pArray, int[] pPos)
	{
		foreach (int[] field in pArray)
		{
			if (field[0] == pPos[0])
				if (field[1] == pPos[1])
					if (field[2] == pPos[2])
						return true;
		}
		return false;
	}

	/// <summary>
	/// Groups are disjoint and credited fields are never added twice, so equal counts mean every
	/// green field was reached; with no green fields, 0 equals 0 and this returns true.
	/// </summary>
	private bool alreadyVisitedFieldsFromTask()
	{
		if (alreadyVisitedFieldsToAchieveTask.Count == glowingFieldsOnGreen.Length)
			return true;
		return false;
	}

	/// <summary>
	/// Also true for an empty list. Destroyed Unity objects compare equal to null, so removed
	/// objects count as done.
	/// </summary>
	private bool alreadyDestroyedGameObjectsFromTask()
	{
		foreach (GameObject gameObject in glowingObjectsOnRed)
		{
			if (gameObject != null)
				return false;
		}
		return true;
	}

	private void onCloseBlinkingShaderEffectOnObject()
	{
		if (_blinkingMaterials == null)
			return;
		foreach (GameElement gameElement in _blinkingMaterials)
		{
			if (gameElement != null)
			{
				gameElement.actionMessageInView = false;
				gameElement.highLighted = false;
			}
		}

		// A fresh list replaces the old one, so a later close does not touch these elements again.
		_blinkingMaterials = new List<GameElement>();
	}

	/// <summary>
	/// Counts every red object and green group in i while it creates their circles, and switches on
	/// the glowing mode.
	/// </summary>
	private void initGlowObjectsOnRedANDFieldOnGreen()
	{
		if (glowingCircles == null)
			glowingCircles = new List<GameObject>();

		containAtLeastOneBlinkingObjectOrField = false;
		int i = 0;
		// Each call starts a new highlight list; elements from an earlier call keep their flags
		// unless onCloseActionMessage ran first.
		_blinkingMaterials = new List<GameElement>();

		GameElement redGameElement = null;
		foreach (GameObject gameObject in glowingObjectsOnRed)
		{
			if (gameObject != null)
			{
				redGameElement = gameObject.GetComponent<GameElement>();
				if (redGameElement != null)
				{
					redGameElement.highLighted = true;
					redGameElement.actionMessageInView = true;
					_blinkingMaterials.Add(redGameElement);
				}
			}
		}

		GameObject circlePattern;
		Int3[] allTakenFields;
		int[] minMaxFieldParams;
		Vector3 centerOfRedCircle;
		float diffrenceBetweenHeightAndWidth;
		foreach (GameObject gameObject in glowingObjectsOnRed)
		{
			if (gameObject != null)
			{
				i++;
				allTakenFields = LevelGridControl.getInstance().getAllTakenFields(gameObject);
				minMaxFieldParams = getMinMax(allTakenFields);
				circlePattern = _triggerWindow.instantiateThisObject(patternCircleRed);
				glowingCircles.Add(circlePattern);

				// A multi-tile object is centred on its tile bounds: tiles x 4..5 and z 2..2 give
				// (4.5, 2). The y from either branch is replaced by 0.3 right after.
				if (allTakenFields.Length > 1)
					centerOfRedCircle = determinePositionOfCircle(minMaxFieldParams);
				else    //there is only one field which points to this object, so we can calculate position of circle based on only this object
				{
					centerOfRedCircle = new Vector3(gameObject.transform.position.x,
													0.3f + gameObject.GetComponent<MBInteractiveObject>().getLevel() * 5f,
													gameObject.transform.position.z);
				}
				centerOfRedCircle.y = 0.3f;//slightly over table
				circlePattern.transform.position = centerOfRedCircle;
				// Parenting makes the red circle follow its object, and blinkingTask later finds a
				// red object through its circle's parent.
				circlePattern.transform.parent = gameObject.transform;
				// Span is the larger of the x and z extents. For x 4..5 and z 2..2 it is 1, so a
				// minSize of 1 becomes 2. The += writes this back into minSize, and maxSize is set
				// to the same value. A single-tile object has span 0 and keeps its size.
				diffrenceBetweenHeightAndWidth = (minMaxFieldParams[1] - minMaxFieldParams[0]);
				if (diffrenceBetweenHeightAndWidth < minMaxFieldParams[3] - minMaxFieldParams[2])
					diffrenceBetweenHeightAndWidth = minMaxFieldParams[3] - minMaxFieldParams[2];
				
				float circleSize;
				circleSize = circlePattern.transform.Find("simpleCircle").particleEmitter.minSize += (circlePattern.transform.Find("simpleCircle").particleEmitter.minSize * diffrenceBetweenHeightAndWidth);
				circlePattern.transform.Find("simpleCircle").particleEmitter.maxSize = circleSize;
				circleSize = circlePattern.transform.Find("simpleGlow").particleEmitter.minSize += (circlePattern.transform.Find("simpleGlow").particleEmitter.minSize * diffrenceBetweenHeightAndWidth);
				circlePattern.transform.Find("simpleGlow").particleEmitter.maxSize = circleSize;
			}
		}

		// In lift mode the green circles mark the destinations rather than fields to walk on.
		if (liftToTarget.Count > 0)
			glowingFieldsOnGreen = liftToTarget.ToArray();
		
		groupedGreedFields = mergeFields(glowingFieldsOnGreen);

		foreach(int[][] groupedGreenFields in groupedGreedFields)
		{
			i++;
			int[] minMaxPos = getMinMax(groupedGreenFields);
			Vector2 centerOfGreenCircle = determineCenterOfCircle(groupedGreenFields, minMaxPos);
			circlePattern = _triggerWindow.instantiateThisObject(patternCircleGreen);
			glowingCircles.Add(circlePattern);
			// Green circles rise 5 units per level, while red circles stay at 0.3.
			circlePattern.transform.position = new Vector3(centerOfGreenCircle.x, 0.3f + groupedGreenFields[0][2] * 5f, centerOfGreenCircle.y);
			diffrenceBetweenHeightAndWidth = (minMaxPos[1] - minMaxPos[0]);
			if (diffrenceBetweenHeightAndWidth < minMaxPos[3] - minMaxPos[2])
				diffrenceBetweenHeightAndWidth = minMaxPos[3] - minMaxPos[2];
			
			float circleSize;
			circleSize = circlePattern.transform.Find("simpleCircle").particleEmitter.minSize += (circlePattern.transform.Find("simpleCircle").particleEmitter.minSize * diffrenceBetweenHeightAndWidth);
			circlePattern.transform.Find("simpleCircle").particleEmitter.maxSize = circleSize;
			circleSize = circlePattern.transform.Find("simpleGlow").particleEmitter.minSize += (circlePattern.transform.Find("simpleGlow").particleEmitter.minSize * diffrenceBetweenHeightAndWidth);
			circlePattern.transform.Find("simpleGlow").particleEmitter.maxSize = circleSize;
		}

		BlinkingFieldsAnimation.amountOfBlinkingObjects = i;
		//if i == 0 so there is no object to achieve, so there is no sense to do something, if there are free objects to achieve
		if (i > 0)
		{
			_triggerWindow._trigger.isTriggeredOnce = true;
			ContextPausingManager.getInstance().pauseOnActionOrTriggeredWindow(false, false);
			containAtLeastOneBlinkingObjectOrField = true;
		}
		isGlowingModeEnable = true;
	}

	/// <summary>
	/// Uses only the bounds, not the fields themselves: x 2..3 and z 5..5 give (2.5, 5).
	/// </summary>
	private Vector2 determineCenterOfCircle(int[][] pAllFields, int[] pMinMaxArray)
	{
		//minMaxArray = {minX, maxX, minZ, maxZ}
		int minX = pMinMaxArray[0];
		int maxX = pMinMaxArray[1];
		int minZ = pMinMaxArray[2];
		int maxZ = pMinMaxArray[3];

		float centerX = minX + (maxX - minX) / 2.0f;
		float centerZ = minZ + (maxZ - minZ) / 2.0f;
		return new Vector2(centerX, centerZ); 
	}
	/// <summary>
	/// function returns nearest fields to each other
	/// </summary>
	/// <param name="pArray">P array.</param>
	private List<int[][]> mergeFields(int[][] pArray)
	{
		// Splits pArray into connected groups under isNear. A field already in some group is
		// skipped, so each field ends up in exactly one group.
		List<int[][]> returnList = new List<int[][]>();
		bool isClustered = false;

		foreach (int[] currentField in pArray)
		{
			isClustered = false;
			foreach (int[][] group in returnList)
			{
				if (listContainsPosition(new List<int[]>(group), currentField))
				{
					isClustered = true;
					break;
				}
			}
			if (isClustered == false)
				returnList.Add(getNearFieldsRecursive(currentField, pArray, null));
		}
		return returnList;
	}

	/// <summary>
	/// Depth-first fill into the shared pRetFields list. The starting field is added on the first
	/// pass, because isNear is true for a field and itself. Recursion goes one level deeper for
	/// each newly added field.
	/// </summary>
	private int[][] getNearFieldsRecursive(int[] pCurrentField, int[][] pAllFields, List<int[]> pRetFields)
	{
		if (pRetFields == null)
			pRetFields = new List<int[]>();

		foreach (int[] field in pAllFields)
		{
			if (listContainsPosition(pRetFields, field) == false && isNear(pCurrentField, field))//not double insert
			{
				pRetFields.Add(field);
				getNearFieldsRecursive(field, pAllFields, pRetFields);
			}
		}
		return pRetFields.ToArray();
	}

	/// <summary>
	/// Same level and at most one step in x and z, diagonals included: (2,2) and (3,3) are near,
	/// (2,2) and (4,2) are not.
	/// </summary>
	private bool isNear(int[] pAPoint, int[] pBPoint)
	{
		if (pAPoint[2] == pBPoint[2]) // not different floor
			if (pAPoint[0] - 1 <= pBPoint[0] && pAPoint[0] + 1 >= pBPoint[0])//x:__***_
				if (pAPoint[1] - 1 <= pBPoint[1] && pAPoint[1] + 1 >= pBPoint[1])//z:__***_
					return true;
		return false;
	}

	/// <summary>
	/// Returns the midpoint of the bounds {minX, maxX, minZ, maxZ}; the caller replaces its y.
	/// </summary>
	private Vector3 determinePositionOfCircle(int[] minMaxParam)
	{
		int x_min = minMaxParam[0];
		int z_min = minMaxParam[2];
		int x_max = minMaxParam[1];
		int z_max = minMaxParam[3];
		return new Vector3(x_min + (x_max - x_min) / 2.0f, 0.02f, z_min + (z_max - z_min) / 2.0f);
	}

	private int[] getMinMax(Int3[] takenFields)
	{
		// The starting values 10000 and -1 assume coordinates from 0 to 9999; an empty array
		// returns {10000, -1, 10000, -1}.
		int min_x = 10000;
		int min_z = 10000;
		int max_x = -1;
		int max_z = -1;
		
		foreach (Int3 currentTakenField in takenFields)
		{
			if (currentTakenField.x < min_x)
				min_x = currentTakenField.x;
			if (currentTakenField.z < min_z)
				min_z = currentTakenField.z;
			if (currentTakenField.x > max_x)
				max_x = currentTakenField.x;
			if (currentTakenField.z > max_z)
				max_z = currentTakenField.z;
		}
		// 0,1,2,3 indexes are used by determinePositionOfCircle()
		return new int[] { min_x, max_x, min_z, max_z };
	}

	/// <summary>
	/// Same bounds as the Int3 overload, read from x at [0] and z at [1]; null or shorter entries
	/// are skipped.
	/// </summary>
	private int[] getMinMax(int[][] takenFields)
	{
		int min_x = 10000;
		int min_z = 10000;
		int max_x = -1;
		int max_z = -1;
		
		foreach (int[] ints in takenFields)
		{
			if (ints == null || ints.Length < 2)
				continue;
			if (ints[0] < min_x)
				min_x = ints[0];
			if (ints[1] < min_z)
				min_z = ints[1];
			if (ints[0] > max_x)
				max_x = ints[0];
			if (ints[1] > max_z)
				max_z = ints[1];
		}
		return new int[] { min_x, max_x, min_z, max_z };
	}

	/// <summary>
	/// Both constructors call this to build the text styles and load the window pieces and the two
	/// circle prefabs from Resources.
	/// </summary>
	private void initValues()
	{
		_guiStyle4FontContent = new GUIStyle();
		_guiStyle4FontHeader = new GUIStyle();
		_guiStyle4FontInternalHeader = new GUIStyle();
		// Colour components are given on the 0 to 255 scale and divided by 255 for Unity's 0 to 1
		// range.
		Color contentColor = new Color(126.0f / 255, 149.0f / 255, 164.0f / 255, 255.0f / 255);
		Color internalHeaderColor = new Color(180.0f / 255, 203.0f / 255, 217.0f / 255, 255.0f / 255);
		_guiStyle4FontContent.font = (Font)Resources.Load("Font/lte50924_15");
		_guiStyle4FontContent.normal.textColor= contentColor;
		_guiStyle4FontContent.fontSize = 15;
		_guiStyle4FontContent.wordWrap = true;
				
		_guiStyle4FontHeader.font = (Font)Resources.Load("Font/lte50923_24");
		_guiStyle4FontHeader.normal.textColor= Color.white;
		_guiStyle4FontHeader.fontSize = 24;
		_guiStyle4FontHeader.wordWrap = true;
		
		_guiStyle4FontInternalHeader.font = (Font)Resources.Load("Font/lte50922");
		_guiStyle4FontInternalHeader.normal.textColor= internalHeaderColor;
		_guiStyle4FontInternalHeader.fontSize = 16;
		_guiStyle4FontInternalHeader.fontStyle = FontStyle.Bold;
		_guiStyle4FontInternalHeader.wordWrap = true;
		isGlowingModeEnable = false;
		guiStyleColor = new GUIStyle();
		guiStyleColor.font = (Font)Resources.Load("Font/lte50923_trigger2");
		guiStyleColor.fontSize = 25;

		// Six slots are made but only the first three are loaded: the top, middle and bottom
		// pieces used by drawGUI_02Window.
		_trigger3Window = new Texture2D[6];
		_trigger3Window[0] = (Texture2D)Resources.Load("GUI/TriggerWindow3/tm_upper_part");
		_trigger3Window[1] = (Texture2D)Resources.Load("GUI/TriggerWindow3/tm_center_part");
		_trigger3Window[2] = (Texture2D)Resources.Load("GUI/TriggerWindow3/tm_lower_part");

		patternCircleRed = (GameObject)Resources.Load("LPR_Effects/blinkingFieldRed");
		patternCircleGreen = (GameObject)Resources.Load("LPR_Effects/blinkingFieldGreen");
	}

	//Simple window(Like notification label on mobile device)
	public void drawGUI_00(TriggerWindow triggerWindow)
	{
		// Draws nothing: effects are cleared and the window closes on the first call.
		onCloseActionMessage();
		triggerWindow.onClose();
	}
	
	/// <summary>
	/// Finishes one timer tick later, after Time.deltaTime. Any pending timer is destroyed first,
	/// so only one runs. The getter and setter pair gives FTimer access to the _closeTimer field
	/// itself.
	/// </summary>
	private void onClose01GUI(CustomEvent e)
	{
		if (_closeTimer != null)
			FTimer.destroyTimer(ref _closeTimer);
		_closeTimer = FTimer.createTimer(Time.deltaTime, new Pointer<FTimer>(new System.Func<FTimer>(() => { return _closeTimer; }), new System.Action<FTimer>((x) => { _closeTimer = x; })));
		_closeTimer.addEventListener("e_timer_complete",  onCompleteAfterDelay);
	}

	private void onCompleteAfterDelay(CustomEvent e)
	{
		// Keeping this true leaves drawGUI_01 a no-op after the message has closed.
		_isEnable01Trigger = true;
		_tController.triggeringActionMessage00.removeEventListener(ON_CLOSE, onClose01GUI);
		ContextPausingManager.getInstance().pauseOnActionOrTriggeredWindow(false, false);
		
		onCloseActionMessage();
		
		_triggerWindow.onClose();

		// Listeners for ON_CLOSE_GUI_01 run after the window has already closed.
		eventDispatcher.dispatchEvent(ON_CLOSE_GUI_01);
	}
	
	//Typical window on right side of screen
	public void drawGUI_01(TriggerWindow triggerWindow)
	{
		// Guards against registering the ON_CLOSE listener again on later GUI calls.
		if (_isEnable01Trigger)
			return;

		if (_triggerWindow == null)
			_triggerWindow = triggerWindow;

		_isEnable01Trigger = true;
		
		_tController.triggeringActionMessage00.setText(message);
		_tController.triggeringActionMessage00.addEventListener(ON_CLOSE, onClose01GUI);
	}

	/// <summary>
	/// Returns true when there is no task or it is finished. Without lift targets, it is finished
	/// once every green field is visited and every red object is gone. With lift targets, it is
	/// finished once the first red object is gone or one of its tiles lies on a target.
	/// </summary>
	private bool blinkingTask(TriggerWindow pTriggerWindow)
	{
		if (!containAtLeastOneBlinkingObjectOrField)
			return true;
		
		if (liftToTarget.Count == 0)
		{
			//all fields are visited and there is nothing to do
			if (alreadyVisitedFieldsFromTask() && alreadyDestroyedGameObjectsFromTask())
				return true;
		}
		else
		{
			if (glowingObjectsOnRed.Count == 0)
				return true;
			if (glowingObjectsOnRed[0] == null)
				return true;
			//Object wasn't lifted - player don't have to lift it.
			if (GameGlobalVariables.IS_IN_DRAG_MODE)
				return false;
			//at this point, booleans showed that there is still some work to do
			int[][] takenFields = LevelGridControl.getInstance().getAllTakenFieldsIntArray(glowingObjectsOnRed[0]);

			// The first call records the position and goes on to the checks; later calls return
			// early while the rounded position is unchanged.
			if (_lastCheckedField == null)
				_lastCheckedField = new int[] { MathTools.getRoundedInt(glowingObjectsOnRed[0].transform.position.x), MathTools.getRoundedInt(glowingObjectsOnRed[0].transform.position.z) };
			else
				if (_lastCheckedField[0] == MathTools.getRoundedInt(glowingObjectsOnRed[0].transform.position.x))
					if (_lastCheckedField[1] == MathTools.getRoundedInt(glowingObjectsOnRed[0].transform.position.z))
						return false;

			//here means that player lifted object
			if (_initTakenFields != takenFields.Length)
			{
				for (int i = 0; i < glowingCircles.Count; i++)
				{
					if (glowingCircles[i] != null)
					{
						// The object to lift stays in the list, so its later moves are still checked
						// against the lift targets.
						if (glowingObjectsOnRed != null)
							if (glowingCircles[i].transform.parent != null && glowingCircles[i].transform.parent.gameObject != glowingObjectsOnRed[0])
								glowingObjectsOnRed.Remove(glowingCircles[i].transform.parent.gameObject);

						GameObject.Destroy(glowingCircles[i]);
						glowingCircles.RemoveAt(i--);
					}
				}
			}

			// Any occupied tile on a lift target ends the task: all remaining circles are
			// destroyed.
			foreach (int[] takenField in takenFields)
			{
				if (listContainsPosition(liftToTarget, takenField))
				{
					for (int i = 0; i < glowingCircles.Count; i++)
					{
						if (glowingCircles[i] != null)
						{
							GameObject.Destroy(glowingCircles[i]);
							glowingCircles.RemoveAt(i--);
						}
					}
					return true;
				}
			}
			// Records the current position so the next call can skip the checks if the object has
			// not moved.
			if (glowingObjectsOnRed.Count > 0)
				if (glowingObjectsOnRed[0] != null)
					_lastCheckedField = new int[] { MathTools.getRoundedInt(glowingObjectsOnRed[0].transform.position.x), MathTools.getRoundedInt(glowingObjectsOnRed[0].transform.position.z) };
		}

		return false;
	}

	private void completeTaskAndClose(TriggerWindow pTriggerWindow)
	{
		onCloseActionMessage();
		pTriggerWindow.onClose();//to close GUI if no blinking move task or player did it
	}

	private void handleComplete02Message(CustomEvent e)
	{
		// Marking the second click makes the close step skip revealing the whole text and go
		// straight to hiding or closing.
		_isSecondClick = true;
		closeWindowOrTurnOffDisplayWindowMode(_triggerWindow);
	}

	/// <summary>
	/// Unregisters the tile listener, update timer and new_trigger listener, and unlocks trigger
	/// checking. Circles are destroyed but stay in the list, where they then compare equal to null.
	/// </summary>
	public void closeBlinkingTasks()//this functin must be manual
	{
		GridControl.getInstance().removeEventListener(PathFinder.PF_CHANGE_TILE_EVENT, checkFieldFromTask);
		FTimer.destroyTimer(ref _blinkingTaskTimer);
		TriggerController.getInstance().removeEventListener("new_trigger", closeBlinkingTaskWhenNewTriggerIsTriggered);
		TriggerController.getInstance().lockTriggerChecking = false;
		if (glowingCircles == null)
			return;
		for (int i = 0; i < glowingCircles.Count; i++)
		{
			if (glowingCircles[i] == null)
				continue;
			GameObject.Destroy(glowingCircles[i]);
		}
	}

	private void closeBlinkingTaskWhenNewTriggerIsTriggered(CustomEvent e)
	{
		closeBlinkingTasks();
	}

	/// <summary>
	/// Runs on each update tick. Once blinkingTask reports done and no red object is left, the task
	/// is torn down and the trigger area at the player's rounded position is checked again, so a
	/// trigger under the player can fire.
	/// </summary>
	private void updateBlinkingEffect()
	{
		if (blinkingTask(_triggerWindow) && alreadyDestroyedGameObjectsFromTask())
		{
			closeBlinkingTasks();

			Transform playerTransform = GridControl.getInstance().player;

			TriggerController.getInstance().checkTriggerArea(MathTools.getRoundedInt(playerTransform.position.x), MathTools.getRoundedInt(playerTransform.position.z), GridControl.getInstance().playerPosition[2]);
		}
	}
	public void checkFieldFromTask(CustomEvent e)
	{
		// The player position is read as {x, z, level}, matching the layout of the green fields.
		checkIfThisIsFieldFromTask(GridControl.getInstance().playerPosition);
	}

	public void reset()
	{
		_itIsAlreadyOnTop = false;
	}

	/// <summary>
	/// Runs once until reset. Creates the circles, starts the tile listener and update timer only
	/// if no timer exists and a task is open, picks an avatar, opens a following blinking action,
	/// shows the text, then takes the close path at once.
	/// </summary>
	public void drawGUI_02(string displayText, TriggerWindow triggerWindow)
	{
		if (_itIsAlreadyOnTop)
			return;
		
		_triggerWindow = triggerWindow;
		initGlowObjectsOnRedANDFieldOnGreen();

		if (_blinkingTaskTimer == null)
			if (containSomeBlinkingTasks())
			{
				GridControl.getInstance().addEventListener(PathFinder.PF_CHANGE_TILE_EVENT, checkFieldFromTask);
				_blinkingTaskTimer = FTimer.createUpdateTimer(updateBlinkingEffect);
			}

		_itIsAlreadyOnTop = true;
		
		Texture2D triggerAvatarTextureParam = null;
		if (avatarTexture != null)
		{
			// Picks the last non-null texture: [a, b, null] gives b.
			for (int i = avatarTexture.Count - 1; i >= 0; i--)
			{
				if (avatarTexture[i] != null)
				{
					triggerAvatarTextureParam = avatarTexture[i];
					break;
				}
			}
		}

		if (!GameGlobalVariables.MenuElements.cheakIfOtherMenuElementIsOn("menuTriggerWindow"))
			ContextPausingManager.getInstance().pauseOnActionOrTriggeredWindow(false, false);
		
		// If the next action of the same trigger is an ActionBlinkingGUI or an ActionBlinking, it
		// is opened now, alongside this message.
		if(triggerWindow._actionCounter+1 < triggerWindow._amountOfActions && 
			triggerWindow._trigger.getAction(triggerWindow._actionCounter+1) is ActionBlinkingGUI)
			triggerWindow.onOpenActionBlinkingGUI(EMPTY);
		else
		if (triggerWindow._actionCounter + 1 < triggerWindow._amountOfActions &&
			triggerWindow._trigger.getAction(triggerWindow._actionCounter + 1) is ActionBlinking)
			triggerWindow.onOpenActionBlinking(true);
		// The last argument is true only when this is the trigger's first action.
		MessageBox.GetInstance().ShowNewMessage(displayText, triggerAvatarTextureParam, _triggerWindow.getIndexOfAction(this) == 0);
		eventDispatcher.dispatchEvent(ON_CLOSE_TRIGGERING_BOX_MESSAGE);
		handleComplete02Message(null);
	}

	/// <summary>
	/// Shadow displaying used to (typically) deny user to log in, or to register.
	/// </summary>
	/// <param name="pTriggerWindow">P trigger window.</param>
	public void drawGUI_04(TriggerWindow pTriggerWindow)
	{
		// Must be called from OnGUI, since it draws with GUI and reads Event.current. The first
		// avatar texture covers the screen, and the collider is created only once.
		if (avatarTexture.Count > 0)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), avatarTexture[0]);
			if (_blockEverythingCollider == null)
				createBlockEverythingCollider();
		}
		if ((UnityEngine.Event.current.type == EventType.MouseDown)
		    && (UnityEngine.Event.current.button == 0))
		{
			// Any left mouse press removes the blocking collider and closes the window.
			if (_blockEverythingCollider != null)
				UnityEngine.Object.Destroy(_blockEverythingCollider);
			pTriggerWindow.onClose();
		}
	}

	private void createBlockEverythingCollider()
	{
		// Placed one unit in front of the camera root, parented so it follows the camera, and
		// turned to face it.
		_blockEverythingCollider = (GameObject)GameObjectFactory.InstantiateWithDebug(Resources.Load("Triggers/coverCollisionView"), CameraSelection.getMainCameraRoot().transform.position + CameraSelection.getMainCameraRoot().transform.forward, Quaternion.identity);
		_blockEverythingCollider.transform.parent = CameraSelection.getMainCameraRoot().transform;
		_blockEverythingCollider.transform.LookAt(CameraSelection.getMainCameraRoot().transform.position);
	}

	public void drawGUI_03(TriggerWindow pTriggerWindow)
	{
		// Closes through the stored _triggerWindow, not the parameter, so drawGUI_02 or drawGUI_01
		// must have set it first.
		_triggerWindow.onClose(true);
	}

	public void openWindowWithFadeAgain()
	{
		SoundControl.getInstance().playSound("triggerTaskStart", false);
		displayWindow = true;
	}

	/// <summary>
	/// While the text is still being revealed, the first request only shows the whole text. With a
	/// task, the window is then hidden and the task keeps running; without one, effects are
	/// cleared, the window closes and reset allows drawGUI_02 to run again.
	/// </summary>
	private void closeWindowOrTurnOffDisplayWindowMode(TriggerWindow pTriggerWindow)
	{
		if (containAtLeastOneBlinkingObjectOrField)
		{
			if (!_isSecondClick)
				if (pTriggerWindow.wholeActionMessage != pTriggerWindow.currentDisplayedString)
				{
					_isSecondClick = true;
					pTriggerWindow.showWholeMessage();
					return;
				}
			displayWindow = false;
			_isSecondClick = false;
		}
		else// typical window
		{
			if (!_isSecondClick)
				if (pTriggerWindow.wholeActionMessage != pTriggerWindow.currentDisplayedString)
				{
					_isSecondClick = true;
					pTriggerWindow.showWholeMessage();
					return;
				}
			_isSecondClick = false;
			onCloseActionMessage();

			//fade off this typical window
			pTriggerWindow.onClose();
			reset();
		}
	}

	private void blinkingEffectShaderAndCircles()
	{
		// Circles are created only when glowing mode is off, so repeated calls do not stack them.
		if (!isGlowingModeEnable)
		{
			initGlowObjectsOnRedANDFieldOnGreen();
			SoundControl.getInstance().playSound("triggerTaskStart", false);
		}
	}

	private void drawAdditionalVignette()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _vignette);
	}

	/// <summary>
	/// Removes circles from the front until the list is empty, destroying each live one through the
	/// trigger window, and turns glowing mode off so the effects can be created again.
	/// </summary>
	private void onCloseActionMessage()//Canceling blinking effect on field and objects
	{
		onCloseBlinkingShaderEffectOnObject();
		isGlowingModeEnable = false;

		if (glowingCircles == null)
			return;

		while (glowingCircles.Count != 0)
		{
			if (glowingCircles[0] != null)
				_triggerWindow.DestroyThisObject(glowingCircles[0]);
			glowingCircles.RemoveAt(0);
		}

		glowingCircles = new List<GameObject>();
	}

	private void drawGUI_02Window(int xPoz, int yPoz, int amountOfTextLine, int oneElementHeightParam)
	{
		// Scales from a 760 by 560 reference: on a 1520 by 1120 screen the pieces are 1360 wide
		// and each element is twice its given height.
		float widthConstForDifferentResolution = Screen.width / 760f;
		float heightPoz = Screen.height / 560f;
		int oneElementHeight = (int)(oneElementHeightParam * heightPoz);
		
		GUI.DrawTexture(new Rect(xPoz, yPoz, 680 * widthConstForDifferentResolution, oneElementHeight), _trigger3Window[0]);
		yPoz += oneElementHeight;
		// The middle piece is stretched by the number of text lines, and the bottom piece is
		// placed directly below it.
		GUI.DrawTexture(new Rect(xPoz, yPoz, 680 * widthConstForDifferentResolution, oneElementHeight * amountOfTextLine), _trigger3Window[1]);
		yPoz += oneElementHeight * amountOfTextLine;
		GUI.DrawTexture(new Rect(xPoz, yPoz, 680 * widthConstForDifferentResolution, oneElementHeight), _trigger3Window[2]);
	}
}
