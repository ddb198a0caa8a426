/*
 * Handles one cell of the picture grid. Each block keeps its own state string ("blank", "filled"
 * or "crossed") and swaps its sprite to match. It writes true into Filling's shared binarray only
 * when it becomes filled. A click on a hovered block sets a drag mode in Filling.fillingState, and
 * OnMouseEnter applies that mode to each further block entered while the same button is held. The
 * solver sets blocks directly through FillThisBlock and CrossThisBlock.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    public GameObject runner;
    public int row;
    public int column;
    public Sprite blankSprite;
    public Sprite filledSprite;
    public Sprite crossedSprite;
    bool mouseover;
    public string state;

    void Awake()
    {
        // Every Filling lookup below goes through this object, so the scene needs one object
        // tagged GameController that carries a Filling component.
        runner = GameObject.FindGameObjectWithTag("GameController");
    }
    
    void Start()
    {
        state = "blank";
    }

    void Update()
    {
        if (mouseover == true)
        {
            if (Input.GetMouseButtonDown(0)) //if click left
            {
                if (state == "blank")
                {
                    ChangeSprite(filledSprite);
                    state = "filled";
                    // Records the drag mode: while the left button stays down, entered blocks are
                    // only filled, and only if blank, so a drag that began on a blank block never
                    // erases.
                    runner.GetComponent<Filling>().fillingState = "filling";
                    UpdateBinArray(true);
                }
                else if (state == "filled")
                {
                    ChangeSprite(blankSprite);
                    state = "blank";
                    runner.GetComponent<Filling>().fillingState = "erasing";
                    UpdateBinArray(false);
                }
            }

            if (Input.GetMouseButtonDown(1)) //if click right
            {
                if (state == "crossed")
                {
                    ChangeSprite(blankSprite);
                    state = "blank";
                    runner.GetComponent<Filling>().fillingState = "uncrossing";
                    // Crossed cells count as false in binarray, the same as blank ones, so
                    // crossing or uncrossing never changes the win check.
                    UpdateBinArray(false);
                }
                else if (state == "blank")
                {
                    ChangeSprite(crossedSprite);
                    state = "crossed";
                    runner.GetComponent<Filling>().fillingState = "crossing";
                    UpdateBinArray(false);
                }
            }
        }
    }

    void OnMouseEnter()
    {  //When the mouse hovers over this block
        mouseover = true;

        // GetMouseButton stays true while the button is held, so this continues a drag begun on
        // another block; the block changes only when its state matches what the drag mode expects.
        if (Input.GetMouseButton(0))
        {
            if (runner.GetComponent<Filling>().fillingState == "filling" && state == "blank")
            {
                ChangeSprite(filledSprite);
                state = "filled";
                UpdateBinArray(true);
            }
            else if (runner.GetComponent<Filling>().fillingState == "erasing" && state == "filled")
            {
                ChangeSprite(blankSprite);
                state = "blank";
                UpdateBinArray(false);
            }
        }

        if (Input.GetMouseButton(1))
        {
            if (runner.GetComponent<Filling>().fillingState == "crossing" && state == "blank")
            {
                ChangeSprite(crossedSprite);
                state = "crossed";
                UpdateBinArray(false);
            }
            if (runner.GetComponent<Filling>().fillingState == "uncrossing" && state == "crossed")
            {
                ChangeSprite(blankSprite);
                state = "blank";
                UpdateBinArray(false);
            }
        }
    }

    void OnMouseExit()
    {
        mouseover = false;
    }

    void ColourThis(Color thiscolor)
    { //Changing the colour to see which block is being hovered over
        this.gameObject.GetComponent<SpriteRenderer>().color = thiscolor; //Change Colour
    }

    void ChangeSprite(Sprite thissprite)
    { //Changing the sprite of the block
        gameObject.GetComponent<SpriteRenderer>().sprite = thissprite;
    }

    void UpdateBinArray(bool blockstate)
    {
        // row and column are 1-based as set by Setup.SpawnBlocks, hence the minus one; a block at
        // column 3, row 1 writes binarray[0, 2].
        runner.GetComponent<Filling>().binarray[row - 1, column - 1] = blockstate;
    }

    public void FillThisBlock()
    {
        ChangeSprite(filledSprite);
        state = "filled";
        UpdateBinArray(true);
    }
    public void CrossThisBlock()
    {
        ChangeSprite(crossedSprite);
        state = "crossed";
        UpdateBinArray(false);
    }
}
