/*
 * Downloads an image with WWW and hands it to an IImageRepository under an alias. The request
 * starts only after both Execute and SetImageURL have run, in either order, since each calls
 * TryLaunch. Update then polls the loader, raising complete after a successful store or fail on
 * error, and removes the component either way.
 */
using UnityEngine;

public class PreloadExternalImage : MonoBehaviour, ITask
{
    public event OnTaskDelegate complete;
    public event OnTaskDelegate fail;
    
    protected bool mInited;
    protected bool mExecute;
    protected bool mInProgress;
    protected bool mComplete;


    protected string        mImageURL;
    protected string        mImageAlias;
    protected WWW           mLoader;
    protected IImageRepository mRepository;
    
    private float mTimestamp;
    
    public void Execute()
    {
        mExecute = true;
        TryLaunch();
    }

    public void SetImageURL(string ImageURL, string alias, IImageRepository Repository)
    {
        // A null URL is ignored and leaves mInited false, so Execute alone never starts a request.
        // A null alias falls back to the URL.
        if (ImageURL != null)
        {
            mRepository = Repository;
            if (alias == null)
            {
                mImageAlias = ImageURL;
            }
            else
            {
                mImageAlias = alias;
            }
            mImageURL = ImageURL;
            mInited = true;
            TryLaunch();
        }
    }

    void Delete()
    {
        mRepository = null;
    }

    protected void TryLaunch()
    {
        // The mInProgress flag makes repeated calls start only one request.
        if (!mInProgress && mInited && mExecute)
        {
            mInProgress = true;
            
            mLoader = new WWW(mImageURL);

            mTimestamp = Time.time;
        }
    }

    void Start()
    {
    }

    void Update()
    {
        if (mInProgress && !mComplete)
        {
            // Only a finished request without an error is passed to AddImage.
            if (mLoader.isDone && mLoader.error == null)
            {
                mComplete = true;
                mRepository.AddImage(mImageAlias, mLoader);

                float loadTime = Time.time - mTimestamp;

                complete(this);
                GameObject.Destroy(this);
            }
            else if (mLoader.error != null)
            {
                fail(this);
                GameObject.Destroy(this);
            }
        }
    }
}
