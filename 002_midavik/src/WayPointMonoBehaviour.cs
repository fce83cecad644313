/*
 * Builds a chain of waypoint objects in the scene, each node holding next and prev links plus a
 * _path object drawn as a stretched segment toward next. Nodes come from prefabs loaded through
 * GameObjectFactory. addChain appends at the tail, removeChain cuts the chain at a node, and
 * setPoint moves a node and redraws the segments touching it. Whole-chain operations recurse
 * through next, so calling them on the head covers every node.
 */
using UnityEngine;
using System.Collections.Generic;
public class WayPointMonoBehaviour : MonoBehaviour 
    {
    public const int LAYER = (1 << 30);

	public WayPointMonoBehaviour next, prev;
	public GameObject _path;

        public static WayPointMonoBehaviour createWayPoint(Vector3 pPos)
        {
            GameObject debugObject = GameObjectFactory.InstantiateWithDebug(Resources.Load("zoomBounds/waypoint", typeof (GameObject)),pPos,Quaternion.identity) as GameObject;

            return debugObject.GetComponent<WayPointMonoBehaviour>();
        }

		public void fillPosition(List<Vector2> pVector)
		{
			// Records only the ground-plane x and z, then recurses along next, so a three-node
			// chain adds three entries in chain order.
			pVector.Add(new Vector2(this.gameObject.transform.position.x,this.gameObject.transform.position.z));	
			if(next!=null)
			{
				next.fillPosition(pVector);
			}
		}

	public void makeImpuls(GameObject impuls)
		{
			if(next==null)
			{return;}

		}

		/// <summary>
		/// Counts this node plus every node after it by recursion; a lone node gives 1.
		/// </summary>
		public int getLength() 
		{
			if(next==null)
			{return 1;}
			else
			{return 1+next.getLength();}
		}

        public void addChain(Vector3 pWayPointPosition)
        {
            WayPointMonoBehaviour tempnext=next;
            GameObject debugObject = GameObjectFactory.InstantiateWithDebug(Resources.Load("zoomBounds/waypoint", typeof (GameObject)),pWayPointPosition,Quaternion.identity) as GameObject;
            if(tempnext==null)
            {
                setReference(debugObject);
                return;
            }
            // Walks to the last node so the new waypoint is always appended at the tail;
            // setReference links it and draws its connecting segment.
            while(tempnext.next!=null)
            {
                tempnext=tempnext.next;
            }
            tempnext.setReference(debugObject);

        }

        public void removeChain(WayPointMonoBehaviour pWayPoint)
        {
            WayPointMonoBehaviour tempnext=next;
            WayPointMonoBehaviour parent=this;
            if(tempnext==null)
            {
                return;
            }
            // Stops at pWayPoint or at the tail. parent trails one node behind so the segment
            // leading into the removed node can be deleted.
            while(tempnext.next!=null && tempnext!=pWayPoint)
            {
                parent=tempnext;
                tempnext=tempnext.next;
            }
            if(tempnext==pWayPoint)
            {
                // Destroys the found node and, through onDestroy's recursion, every node after it.
                // removePath then drops parent's segment and its next link, making parent the new
                // tail.
                tempnext.onDestroy();
                if(parent!=null)
                {
                    parent.removePath();
                }
            }

        }

		public void setPoint(Vector3 newPoint)
		{
			if(this.transform.position==newPoint)
				{return;}
				this.transform.position = newPoint;
				// Both segments touching this point must be redrawn: the one from prev ends here
				// and this node's own segment starts here.
				if(prev!=null)
					{prev.refreshPath();}
			refreshPath();
		}

		public void removePath()
		{
			if(_path==null)
				{return;}
		Destroy(_path);
		_path=null;
			next=null;
		}

        public void refreshPath()
        {
            if (_path == null || next == null)
            {
                return;
            }
            _path.transform.position = this.transform.position;
            _path.transform.LookAt(next.transform.position);
            _path.transform.Rotate(Vector3.up, 180);
            // The segment's z scale is half the distance, e.g. nodes 10 units apart give a z scale
            // of 5.
            _path.transform.localScale = new Vector3(1f, 1f, 0.5f * Vector3.Distance(next.transform.position, this.transform.position));
        }

    public void setReference(WayPointMonoBehaviour n,WayPointMonoBehaviour p=null)
        {
            if(n==null)
            {
                next=null;
                return;
            }
            next = n;
            _path =  GameObjectFactory.InstantiateWithDebug(Resources.Load("zoomBounds/path", typeof(GameObject))) as GameObject;
            _path.transform.position=this.transform.position;
            _path.transform.LookAt(n.transform.position);
            _path.transform.localScale = new Vector3(1f, 1f, 0.5f * Vector3.Distance(n.transform.position, this.transform.position));
            n.prev=this;

        }

    public void setReference(GameObject n,GameObject p=null)
    {
        if(n==null)
        {
            next=null;
            return;
        }
        next = n.GetComponent<WayPointMonoBehaviour>();
        _path =  GameObjectFactory.InstantiateWithDebug(Resources.Load("zoomBounds/path", typeof(GameObject))) as GameObject;
        _path.transform.position=this.transform.position;
        _path.transform.LookAt(n.transform.position);
        _path.transform.Rotate(Vector3.up, 180);
        _path.transform.localScale = new Vector3(1f, 1f, 0.5f * Vector3.Distance(n.transform.position, this.transform.position));
        n.GetComponent<WayPointMonoBehaviour>().prev=this;

    }

    public void isVisible(bool visible, bool enabledColliders = false)
        {
    	if(_path!=null)
    	    {
            _path.transform.Find("GMInternal").collider.enabled = enabledColliders;
    	    }

    	if(next!=null)
    	    {
            next.isVisible(visible, enabledColliders);


    	    }
        }

        /// <summary>
        /// Called explicitly by removeChain; Unity does not call it as a message because its
        /// lowercase name differs from OnDestroy. Later nodes are destroyed first, then this node's
        /// segment and object.
        /// </summary>
        public void onDestroy()
        {
            if(next != null)
            {
                next.onDestroy();
                next = null;
            }

            if (_path != null)
            {
                Destroy(_path);
            }

            Destroy(gameObject);
        }
    }
