/*
 * Plays the selected level's target curve once when the scene opens, with two extra balls tracing
 * the axes. Start fills in the header, turns off emission on all three trails, sets up the sweep
 * and shows the level's tip modal if it has one. Each Update moves the sweep one step and places
 * the graph ball at (x, f(x)) while f(x) is finite and on screen. After x passes the right edge,
 * it clears the balls' sprites.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InitLevel : MonoBehaviour
{
    [SerializeField]
    public GameObject levelHeader;
    [SerializeField]
    public GameObject graphBall;
    [SerializeField]
    public GameObject xAxisBall;
    [SerializeField]
    public GameObject yAxisBall;
    [SerializeField]
    public GameObject functionPlaceholder;
    [SerializeField]
    public GameObject levelPercent;
    [SerializeField]
    public GameObject modal;
    [SerializeField]
    public GameObject canvas;



    private float width;
    private float height;
    private float maxOffset;
    readonly float BACKSHIFT = 0.1f;

    private bool stopDrawingGraph;
    private bool startEmit;
    private TrailRenderer trailRenderer;
    private TrailRenderer xAxisTrailer;
    private bool xAxisDraw;
    private TrailRenderer yAxisTrailer;
    private bool yAxisDraw;

    void Start()
    {
        InitHeader();
        InitXAxisRender();
        InitYAxisRender();
        InitGraphRender();
        DisableObjectsIfModal();
        
        
    }

    private void DisableObjectsIfModal()
    {
        // A tip of two or more characters shows the modal instead of the header, function and
        // percent; otherwise the canvas sorting order drops to 0.
        if(Level.ListLevels[LevelInfo.getSelectedLevelIndex()].tip != null && Level.ListLevels[LevelInfo.getSelectedLevelIndex()].tip.Length > 1)
        {
            this.levelHeader.SetActive(false);
            this.functionPlaceholder.SetActive(false);
            this.levelPercent.SetActive(false);
            this.modal.SetActive(true);
            this.modal.GetComponentInChildren<TextMeshProUGUI>().text = Level.ListLevels[LevelInfo.getSelectedLevelIndex()].tip;

        } else
        {
            this.canvas.GetComponent<Canvas>().sortingOrder = 0;
        }
    }

    private void InitYAxisRender()
    {
        this.yAxisTrailer = yAxisBall.GetComponent<TrailRenderer>();
        this.yAxisTrailer.emitting = false;
    }

    private void InitXAxisRender()
    {
        this.xAxisTrailer = xAxisBall.GetComponent<TrailRenderer>();
        this.xAxisTrailer.emitting = false;
    }

    private void InitGraphRender()
    {
        // The sweep starts at the screen's horizontal centre; maxOffset, the world x of the right
        // edge, also bounds |y|.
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
            this.DrawGraph();
            
        } else
        {
            graphBall.GetComponent<SpriteRenderer>().sprite = null;
            xAxisTrailer.GetComponent<SpriteRenderer>().sprite = null;
            yAxisTrailer.GetComponent<SpriteRenderer>().sprite = null;
            
        }


    }

    private void DrawGraph()
    {

        // Emission turns on only in the frame after a valid point is placed, so after a gap the
        // trail restarts from a valid point instead of joining across the gap.
        if (this.startEmit)
        {
            this.trailRenderer.emitting = true;
        }
        if (this.xAxisDraw)
        {
            this.xAxisTrailer.emitting = true;
        }

        if (this.yAxisDraw)
        {
            this.yAxisTrailer.emitting = true;
        }

        this.width += Screen.width / 280f;
        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(new Vector3(width, height, Camera.main.nearClipPlane));

        // Example: with the camera centred on x = 0 and maxOffset = 5, the centre pixel maps to 0,
        // so newX starts near -5.1, just past the left edge.
        Vector3 adjPosition = new Vector3(worldPosition.x - this.maxOffset - this.BACKSHIFT, worldPosition.y, worldPosition.z);
        float newX = adjPosition.x;


        System.Func<float, float> func = LevelInfo.getLevelFunction();

        Vector3 address = new Vector3(newX, func(newX), 0);


        // Both axis balls follow the same newX, one along y = 0 and the other along x = 0.
        xAxisTrailer.transform.position = new Vector3(newX, 0, 0);
        xAxisDraw = true;
        yAxisTrailer.transform.position = new Vector3(0, newX, 0);
        yAxisDraw = true;

        // The sweep ends once newX passes the right edge plus BACKSHIFT; this frame still plots
        // its point.
        if (newX > maxOffset + this.BACKSHIFT)
        {
            this.stopDrawingGraph = true;
        }




        // Off-screen values switch the trail off and leave the ball where it is, which leaves a
        // gap in the curve.
        if (address.y > this.maxOffset || address.y < -this.maxOffset)
        {
            this.trailRenderer.emitting = false;
            this.startEmit = false;
            return;
        }

        // NaN fails both comparisons above, so it is caught here.
        if (System.Double.IsNaN(address.y) || System.Double.IsInfinity(address.y))
        {
            this.trailRenderer.emitting = false;
            this.startEmit = false;

            return;
        }

        graphBall.transform.position = address;

        this.startEmit = true;

    }

    private void InitHeader()
    {
        this.levelHeader.GetComponent<TextMeshProUGUI>().SetText("Level " + (LevelInfo.getSelectedLevelIndex() + 1));
    }
}
