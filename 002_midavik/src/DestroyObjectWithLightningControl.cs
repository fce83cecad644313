/*
 * Turns an object's destruction into a dissolve effect. The first kill call spawns sparks and, for
 * IDs 683 and 682, a sound object, and switches the object's materials to a dissolve shader. It
 * also turns off the collider. Update then raises the slice amount each frame until it reaches
 * 0.75, clears the grid, and destroys the GameObject. The component stays disabled from Awake
 * until kill, so Update only runs after kill has filled _myMaterials.
 */
using UnityEngine;

public class DestroyObjectWithLightningControl : IDestroyObjectControl
{

    /// <summary>
    /// Set by the first kill call. Later kill calls return at once, and Update does nothing until
    /// this is true.
    /// </summary>
    private bool _oneDestroy = false;
    private Texture2D _sliceGuideTexture;
    private float _sliceAmount;
    /// <summary>
    /// Holds the materials found under this transform, except those using the listed particle and
    /// transparent shaders. dissolve writes _SliceAmount to each of them.
    /// </summary>
    private Material[] _myMaterials;

    void Awake()
    {
        // Stops Update from running, and so from touching the still-null _myMaterials, until kill
        // enables the component.
        enabled = false;
    }
    public void killImmedietly(float delay = 0)
    {
        kill(delay);
    }
    public override void kill(float pDelay)
    {
        if (_oneDestroy)
            return;

        _oneDestroy = true;

        enabled = true;

        _sliceGuideTexture = Resources.Load("Textures/DissolveGuide") as Texture2D;

        Vector3 particleInstanceVector3;

        // ID 683 moves the effect half a unit along -x and +z. The y worked out in both branches
        // is replaced just below.
        if (myID != 683)
        {
            particleInstanceVector3 = new Vector3(transform.position.x,
                                                           LevelGridControl.CURRENT_LEVEL_ADD_Y + GameGlobalVariables.ADD_Y_FOR_EXPLOSIONS - 0.1f,
                                                           transform.position.z);
        }
        else
        {
            particleInstanceVector3 = new Vector3(transform.position.x -0.5f,
                                                          LevelGridControl.CURRENT_LEVEL_ADD_Y + GameGlobalVariables.ADD_Y_FOR_EXPLOSIONS - 0.1f,
                                                          transform.position.z + 0.5f);
        }

        // Places the effect half a unit above the object's own y, not at the level-based height
        // set above.
        particleInstanceVector3.y = transform.position.y + 0.5f;


        GameObjectFactory.getGameObject(PrefabEnum.DESTROY_SPARKS_EFFECT, true, particleInstanceVector3,
                                  transform.rotation, 1.5f);

        if (myID == 683)
        {
           
            GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_GENERATOR, true, particleInstanceVector3,
                transform.rotation, 3);
        }
        else if (myID == 682)
        {

            GameObjectFactory.getGameObject(PrefabEnum.DYNAMIC_SOUND_DESTROY_ROBOT_DUMMY, true, particleInstanceVector3,
                transform.rotation);                                        
        }

        _myMaterials = GetAllMaterials.getAllMaterials(transform, new string[] {
                Shader.Find ("Particles/Alpha Blended").name,
                Shader.Find ("FXMaker/Mask Additive Tint").name,
                Shader.Find ("Particles/Additive").name,
                Shader.Find ("Transparent/Cutout/Soft Edge Unlit").name,
                Shader.Find ("Transparent/Diffuse").name
            });

        // Swapping the shader and binding the guide texture here is what lets dissolve animate
        // these materials through _SliceAmount.
        for (int i = 0; i < _myMaterials.Length; i++)
        {
            _myMaterials[i].shader = GameGlobalVariables.Shaders.SHADER_DISOLVE;
            _myMaterials[i].SetTexture("_SliceGuide", _sliceGuideTexture);
        }

        // Turns off the collider so the dissolving object no longer takes part in collisions or
        // raycasts.
        transform.GetComponent<Collider>().enabled = false;

        if (BulletMaker.getInstance().compareTarget(transform))
        {
            GridControl.getInstance().closeFreezingMode(true);
        }
    }

    private void dissolve()
    {
        // Closes 70% of the gap to 1 per second, scaled by frame time. At 60 fps, starting from 0,
        // the first frame gives about 0.0117, and 0.75 is reached after roughly two seconds (ln 4
        // / 0.7).
        _sliceAmount = Mathf.Lerp(_sliceAmount, 1, 0.7f * Time.deltaTime);

        for (int i = 0; i < _myMaterials.Length; i++)
        {
            _myMaterials[i].SetFloat("_SliceAmount", _sliceAmount);
        }

    }

    void Update()
    {
        if (!_oneDestroy)
            return;

        dissolve();

        // The object keeps dissolving until the slice amount reaches 0.75. Only then is the grid
        // cleared and the GameObject destroyed.
        if (_sliceAmount < 0.75f)
            return;

        clearGrid();

        Destroy(gameObject); 
    }
}
