/*
 * Gives a robot its line of sight to the player. CustomStart must run first: it caches the robot's
 * root components and the shared grid singletons, finds and repositions the line-of-sight start
 * points, builds edge direction markers from the per-type width and view distance, and installs a
 * raycast update strategy. Each later updateLoS call filters out a dead robot, a far player or a
 * player on another level, and otherwise hands the work to that strategy. Callers read the result
 * through isSeeingPlayer, isAlarmed and getLoSDistance.
 */
using UnityEngine;

public class RobotLineOfSightObject :MonoBehaviour
{
	
	public RobotControl _robotControl;

	private bool _isSeeingPlayer;
	/// <summary>
	/// Defaults to 2. It is mapped through GameElements.getRobotTypeID to choose both the start
	/// transform lookup and the width and distance tables, so it must be set before CustomStart.
	/// </summary>
	private int _myID = 2;
	
	/// <summary>
	/// Filled by CustomStart with width*2+1 slots. Only the first and last slots hold transforms;
	/// the inner slots stay null.
	/// </summary>
	public Transform[] _losDirectionTransforms;
	public Transform _LoSStartTransformCenter;
	public Transform _LoSStartTransformRight;
	public Transform _LoSStartTransformLeft;
	public Transform _LoSStartTransformRightSide;
	public Transform _LoSStartTransformLeftSide;
	
	public IRobotBulletMaker _robotBulletMaker;
	public IRobotControl _irobotControl;
	public LevelGridControl _levelGridControl;
	public GridControl _gridControl;


	/// <summary>
	/// Once true, updateLoS skips its 15-unit distance cutoff. In this class it is cleared only
	/// when the player is on another level.
	/// </summary>
	public bool _playerSeenInThisTurn;


	/// <summary>
	/// Makes the other-level reset in updateLoS run once per departure. It is set true again
	/// whenever the player shares the robot's level.
	/// </summary>
	private bool _updateLos = true;
	public Transform _player;

    public ILoSUpdateStrategy updateStrategy;

	public int myID
	{
		get { return this._myID; }
		set { _myID = value; }		
	}

	/// <summary>
	/// Holds the view distance in tiles plus one after CustomStart; getLoSDistance subtracts that
	/// one back out.
	/// </summary>
	public int _myLoSDistance;

	public Transform _myRootTransform;

	/// <summary>
	/// The order of steps matters. The start transforms are found before overrideLoSStartTransforms
	/// moves them, and the root pose is captured before the markers are spawned from it.
	/// </summary>
	public void CustomStart() {

		this._player = Main.GetPlayer().transform;
		_irobotControl = transform.root.gameObject.GetComponent<IRobotControl>();
		_myRootTransform = transform.root.transform;
		_robotControl = transform.root.gameObject.GetComponent<RobotControl>();
		_levelGridControl = LevelGridControl.getInstance();
		_gridControl = GridControl.getInstance();
		_transformRoot = this.transform.root;

		// Takes the first component on the root that implements IRobotBulletMaker. If none does,
		// _robotBulletMaker stays null.
		MonoBehaviour[] fAllMonoBehaviours = this._transformRoot.gameObject.GetComponents<MonoBehaviour>();
		foreach( MonoBehaviour bMB in fAllMonoBehaviours){
			if( bMB is IRobotBulletMaker ){

				this._robotBulletMaker = bMB as IRobotBulletMaker;
				break;
			}
		}

		// Type 2 keeps its start points under a GunRoot child and type 1015 needs a recursive
		// search. Every other type has them as direct children of the root.
		if(GameElements.getRobotTypeID(myID) == 2){
			this._LoSStartTransformCenter = transform.root.Find("GunRoot").transform.Find("LoSStartTransform");
		    this._LoSStartTransformRight = transform.root.Find("GunRoot").transform.Find("LoSStartTransformRight");
		    this._LoSStartTransformLeft = transform.root.Find("GunRoot").transform.Find("LoSStartTransformLeft");
		    this._LoSStartTransformRightSide = transform.root.Find("GunRoot").transform.Find("LoSStartTransformRightSide");
		    this._LoSStartTransformLeftSide = transform.root.Find("GunRoot").transform.Find("LoSStartTransformLeftSide");
		}
		else if(GameElements.getRobotTypeID(myID) == 1015){
			// These transforms are searched recursively, since the
			// direct child search does not find them for this robot.

			this._LoSStartTransformCenter = RecursionTools.findChildOfNameOfType<Transform>( this.transform.root.gameObject, "LoSStartTransform", true);
			this._LoSStartTransformRight = RecursionTools.findChildOfNameOfType<Transform>( this.transform.root.gameObject, "LoSStartTransformRight", true);
			this._LoSStartTransformLeft = RecursionTools.findChildOfNameOfType<Transform>( this.transform.root.gameObject, "LoSStartTransformLeft", true);
			this._LoSStartTransformRightSide = RecursionTools.findChildOfNameOfType<Transform>( this.transform.root.gameObject, "LoSStartTransformRightSide", true);
			this._LoSStartTransformLeftSide = RecursionTools.findChildOfNameOfType<Transform>( this.transform.root.gameObject, "LoSStartTransformLeftSide", true);
		}
		else{
			this._LoSStartTransformCenter = transform.root.Find("LoSStartTransform");
		    this._LoSStartTransformRight = transform.root.Find("LoSStartTransformRight");
		    this._LoSStartTransformLeft = transform.root.Find("LoSStartTransformLeft");
		    this._LoSStartTransformRightSide = transform.root.Find("LoSStartTransformRightSide");
		    this._LoSStartTransformLeftSide = transform.root.Find("LoSStartTransformLeftSide");
		}

		this.overrideLoSStartTransforms();


		// These copies of the root pose serve as the spawn pose for every direction marker below.
		this._initialRootRotation = VectorTools.cloneQuaternion(_transformRoot.rotation,0,0,0, 0);
		this._initialRootPosition = VectorTools.cloneVector3(_transformRoot.position,0,0,0);

		bool fAlarmIs3Wide = false;

		int fWidthDistance = 0;
		int fViewDistance = 0;

		// A robot type without a case leaves both values at zero. That gives a single marker at
		// the root position and a _myLoSDistance of 1.
		this.setLoSWidthAndDistance(ref fWidthDistance, ref fViewDistance);

		this._myLoSDistance = fViewDistance;

		//
		// Slots for fWidthDistance * 2 + 1 directions along the
		// perpendicular of the robot's forward unit vector; only the
		// outer ones are created unless the alarm is 3 wide.
		//

		_losDirectionTransforms = new Transform[(fWidthDistance * 2) + 1];
		for (int fArrayIndex = 0; fArrayIndex < this._losDirectionTransforms.Length; fArrayIndex++)
		{
				// Because fAlarmIs3Wide is fixed at false, only the end slots are filled. For
				// example, width 1 gives three slots, with markers at indices 0 and 2.
				if(fAlarmIs3Wide == false && fArrayIndex != 0 && fArrayIndex != (this._losDirectionTransforms.Length-1))
				{
					continue;
				}
				this._losDirectionTransforms[fArrayIndex] = ((GameObject)GameObjectFactory.InstantiateWithDebug( new GameObject(), this._initialRootPosition, this._initialRootRotation  )).transform;
				this._losDirectionTransforms[fArrayIndex].parent = this._transformRoot;
				// Each marker is pushed fViewDistance units against its own forward axis, then
				// sideways along the root's right axis by index minus width. With width 1, the two
				// markers sit at -1 and +1 across.
				this._losDirectionTransforms[fArrayIndex].Translate( this._losDirectionTransforms[fArrayIndex].forward * -fViewDistance, Space.World );
				this._losDirectionTransforms[fArrayIndex].Translate( _transformRoot.right * (fArrayIndex - fWidthDistance), Space.World );

		}

		//
		// Adjusting the LoS to be one further than it is
		//
		this._myLoSDistance = this._myLoSDistance + 1;

        // The strategy receives this object. Past its filters, updateLoS does nothing until this
        // field is set.
        updateStrategy = new RaycastLoSUpdate(this);

	}

	/// <summary>
	/// Looks up width and view distance from per-type tables indexed by
	/// GamePlay.Enemy.getMyIDInArray(myID). A type without a case leaves both ref values unchanged.
	/// </summary>
	public void setLoSWidthAndDistance(ref int lWidthDistance, ref int lViewDistance)
	{
		switch (GameElements.getRobotTypeID(this.myID)) {
			case 1015:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT01_SPRING_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT01_SPRING_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 2:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT01_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT01_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 85:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT02_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT02_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 19:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT03_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT03_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 280:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT04_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT04_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 499:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT05_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT05_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 502:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT06_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT06_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 930:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT07_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT07_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 938:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT08_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT08_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 1010:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT09_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT09_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 1014:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT10_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT10_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 1031:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT11_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT11_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;

			case 10001:
				lWidthDistance = GamePlay.Enemy.RobotLoS.ROBOT12_WIDTH_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				lViewDistance = GamePlay.Enemy.RobotLoS.ROBOT12_VIEW_TILE_DISTANCE[GamePlay.Enemy.getMyIDInArray(this.myID)];
				break;


		}
	}

	/// <summary>
	/// Moves each start point that was found to a fixed local offset. The center goes one unit back
	/// on local z, left and right sit one unit to either side of it, and the side points are level
	/// with the origin at x -1 and +1.
	/// </summary>
	private void overrideLoSStartTransforms(){

		Vector3 fNewLocalPosition = new Vector3(0,0,-1);

		// The Transform cast uses Unity's object truth test, so a point that was not found is
		// skipped rather than dereferenced.
		if((Transform)this._LoSStartTransformCenter){
			this._LoSStartTransformCenter.localPosition = fNewLocalPosition;
		}

		fNewLocalPosition = new Vector3(-1,0,-1);
		if((Transform)this._LoSStartTransformLeft){
			this._LoSStartTransformLeft.localPosition = fNewLocalPosition;
		}

		fNewLocalPosition = new Vector3(-1,0,0);
		if((Transform)this._LoSStartTransformLeftSide){
			this._LoSStartTransformLeftSide.localPosition = fNewLocalPosition;
		}

		fNewLocalPosition = new Vector3(1,0,-1);
		if((Transform)this._LoSStartTransformRight){
			this._LoSStartTransformRight.localPosition = fNewLocalPosition;
		}

		fNewLocalPosition = new Vector3(1,0,0);
		if((Transform)this._LoSStartTransformRightSide){
			this._LoSStartTransformRightSide.localPosition = fNewLocalPosition;
		}


	}

	/// <summary>
	/// Runs the cheap filters first and calls the strategy only when the player is close enough or
	/// already seen and on the robot's level. Early returns leave the existing flags untouched.
	/// </summary>
	public void updateLoS()
	{
		if(this._robotControl == null){
			Debug.Log("_robotControl == null");
			return;
		}

		// A dead robot does not update its line of sight.
		if(this._robotControl.killed){
			return;
		}
		Vector3 lDistanceSource = this._robotControl.transform.position;
		// Flattening the source to the player's height makes the 15-unit cutoff a horizontal
		// distance.
		lDistanceSource.y = this._player.position.y;

		// A player already seen this turn is tracked at any range. Otherwise, a player farther
		// than 15 units causes an early return with all alarm flags left as they were.
		if( !this._playerSeenInThisTurn && Vector3.Distance(lDistanceSource,this._player.position) > 15.0f){
			return;
		}

		//
		// If robot not in the same room, player should not be seen anyway :)
		//
		if( this._robotControl.groundLevel.getLevel() != this._gridControl.playerPosition[2]){
			// Clears the chase, alarm and in-view flags and turns off the bullet maker's in-view
			// state. This happens only on the first call after the player leaves the robot's
			// level.
			if( this._updateLos ){
				this._playerSeenInThisTurn = false;
				this._irobotControl.goToTheLastSeenPlayerPosition = false;
				this._irobotControl.patrolAlarmed = false;
				this._irobotControl.iAmAlarmed = false;
				this._irobotControl.playerInView = false;
				this._robotBulletMaker.turnOnOffPlayerInView(false);
				this._updateLos = false;
			}
			return;
		}
		this._updateLos = true;

        if(updateStrategy != null) {

			if(this._robotControl.killed && GameElements.getRobotTypeID(myID) == 1015){
				return;
			}

			this.updateStrategy.Update();
        }
	}

	/// <summary>
	/// Returns the distance from the robot root while it is within the view distance before the
	/// added one, else 777. For example, view 5 makes _myLoSDistance 6, so a tile 5.0 away returns
	/// 5.0 and one 5.2 away returns 777.
	/// </summary>
	public float getLoSDistance(Vector3 tileVector3){

		if(Vector3.Distance(this._myRootTransform.position, tileVector3) <= (this._myLoSDistance - 1)){
			return Vector3.Distance(this._myRootTransform.position, tileVector3);
		}
		return 777f;
	}

	/// <summary>
	/// Gives the same result as isSeeingPlayer, since both report _playerSeenInThisTurn.
	/// </summary>
	public bool isAlarmed()
	{
		if(this._playerSeenInThisTurn) {return true;}

		return false;
	}

	public bool isSeeingPlayer()
	{
		return this._playerSeenInThisTurn;
	}

	

	/// <summary>
	/// Root of this robot's hierarchy, set in CustomStart. The direction markers are parented to
	/// it, so they move with the robot.
	/// </summary>
	public Transform _transformRoot;
	private Vector3 _initialRootPosition;
	private Quaternion _initialRootRotation;
}
