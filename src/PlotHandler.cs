/*
 * Plots the player's typed function as a trail and scores it against the level's function. Plot
 * parses the input with mXparser and restarts the sweep. Each Update places one point and sets the
 * slider to the share of plotted points within 0.2 of the level curve. Once a sweep ends at 100
 * percent, it shows particles, and two seconds later it marks the level complete and loads scene
 * 1.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using org.mariuszgromada.math.mxparser;

public class PlotHandler : MonoBehaviour
{
    readonly float BACKSHIFT = 0.1f;
    [SerializeField]
    public bool adBuild = true;

    [SerializeField]
    public GameObject inputText;
    [SerializeField]
    public GameObject graphBall;
    [SerializeField]
    public GameObject progressBar;
    [SerializeField]
    public GameObject particle;
    [SerializeField]
    public InitAds adInstance;


    private float width;
    private float height;
    private float maxOffset;
    private bool stopDrawingGraph;
    private bool startEmit;
    private TrailRenderer trailRenderer;

    private Function fun;
    private int pointSuccessCounter;
    private int totalPointCounter;
    private float percent;

    private bool finishTrigger;

    private int evalCount;

    void Start()
    {
        this.adInstance = GameObject.FindWithTag("ad").GetComponent<InitAds>();
        Debug.Log(this.adInstance);
        // Nothing is drawn until Plot builds a function and clears this flag.
        this.stopDrawingGraph = true;
        this.finishTrigger = false;
        this.evalCount = 0;


    }

    public void Plot()
    {

        if (adBuild)
        {
            this.evalCount += 1;
            // In ad builds, every fifth Plot call shows an ad: calls 5, 10, 15 and so on.
            if(this.evalCount % 5 == 0)
            {
                this.adInstance.ShowAd();
            }

        }
        // The counters reset on every call, even when the input is then rejected.
        this.pointSuccessCounter = 0;
        this.totalPointCounter = 0;
        string text = this.inputText.GetComponent<TextMeshProUGUI>().text;
        // Every occurrence of the final character is removed, not only the last one, so "2*x#"
        // becomes "2*x".
        string val = text.Replace(text[text.Length - 1].ToString(), "");

        if (val.Contains("x"))
        {
            try
            {
                // If the constructor throws, the stack trace is logged and no new sweep starts.
                this.fun = new Function("f(x) = " + val);


                this.InitGraphRender();

            }
            catch (System.Exception e)
            {
                Debug.Log(e.StackTrace);
            }


        }
    }

    private void InitGraphRender()
    {
        this.height = 0;
        this.maxOffset = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, Camera.main.nearClipPlane)).x;
        this.width = Screen.width / 2f;
        this.stopDrawingGraph = false;

        this.trailRenderer = graphBall.GetComponent<TrailRenderer>();
        this.trailRenderer.emitting = false;
        this.startEmit = false;
    }

    void Update()
    {
        if (!this.stopDrawingGraph)
        {
            this.DrawGraph(this.fun);
            // Example: 150 hits out of 200 counted points gives 75; with no counted point yet, 0/0
            // is NaN and the slider shows 0.
            this.percent = ((float)this.pointSuccessCounter / this.totalPointCounter) * 100;
            
            if (System.Double.IsNaN(this.percent)){
                progressBar.GetComponent<Slider>().value = 0;
             }
            else
            {
                progressBar.GetComponent<Slider>().value = this.percent;
            }
        } else
        {
            // This is checked only after the sweep stops, so the final percent decides, and 100
            // needs every counted point to be in range.
            if(this.percent >= 100 && !this.finishTrigger)
            {
                // Both calls are scheduled once: finishTrigger is set now, not 2 s later.
                this.finishTrigger = true;
                Invoke("SetParticle", 0.77f);
                Invoke("FinishLevel", 2);
            }

        }
        
        
    }

    private void SetParticle()
    {
        this.particle.SetActive(true);
    }

    private void FinishLevel()
    {
        this.finishTrigger = true;
        LevelInfo.presentLevelCompleted();
        if (adBuild)
        {
            this.adInstance.ShowAd();
        }
        SceneManager.LoadScene(1);
    }

    private void DrawGraph(Function f)
    {

        if (this.startEmit)
        {
            this.trailRenderer.emitting = true;
        }

        this.width += Screen.width / 280f;
        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(width, height, Camera.main.nearClipPlane));
        Vector3 adjPosition = new Vector3(worldPosition.x - this.maxOffset - this.BACKSHIFT, worldPosition.y, worldPosition.z);
        float newX = adjPosition.x;

     
        Vector3 address = new Vector3(newX, (float)f.calculate(newX), 0);


        // Every step is counted here and uncounted below if y is off-screen or not finite, so only
        // plotted points enter the percentage.
        this.totalPointCounter++;
        if (newX > maxOffset + this.BACKSHIFT)
        {
            this.stopDrawingGraph = true;
        }


        

        if (address.y > this.maxOffset || address.y < -this.maxOffset)
        {
            this.trailRenderer.emitting = false;
            this.startEmit = false;
            this.totalPointCounter--;
            return;
        }
        
        // NaN fails both comparisons above, so it is caught here.
        if (System.Double.IsNaN(address.y) || System.Double.IsInfinity(address.y))
        {
            this.trailRenderer.emitting = false;
            this.totalPointCounter--;
            this.startEmit = false;

            return;
        }
        
        graphBall.transform.position = address;

        // A hit needs y within 0.2 of the level function at the same x; for a level function x ↦
        // x, y = 1.15 at x = 1 is 0.15 away and counts.
        if (this.checkExistsWithinRange(address.x, address.y, 0.2f)){
            this.pointSuccessCounter++;
        }

        this.startEmit = true;

    }

    /// <summary>
    /// Inclusive band test; the level function is evaluated twice per call.
    /// </summary>
    private bool checkExistsWithinRange(float x, float y, float dist)
    {

        if (LevelInfo.getLevelFunction()(x) - dist <= y && y <= LevelInfo.getLevelFunction()(x) + dist)
        {
            return true;
        }
        return false;
    }


}
