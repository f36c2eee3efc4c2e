/*
 * Handles the tap that drops the moving block onto the pile. PlaceBlock compares the horizontal
 * distance between the moving block and the last block with the last block's world size along the
 * axis of motion. A complete miss ends the game, and a gap within 0.05 snaps the block on top as a
 * perfect drop. Anything in between trims the block to the overlap and spawns a falling copy of
 * the cut-off part. SpawnNew then scores the block, hands it to the pile as the last block, spawns
 * the next one and shifts the colors.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {
    
    public PileContainer pileContainer;
    public PlacedBlockScore placedBlockScore;
    public ColorsHandler colorsHandler;

    public bool dead, GameEnabled = true;
    private float distance;

    public Game5Manager gameManager;
    /// <summary>
    /// A horizontal distance at or below this counts as a perfect drop.
    /// </summary>
    private float perfectPlacementTollerance = 0.05f;


    void Start ()
    {
        Application.targetFrameRate = 60;
    }

    void Update () {
        if(GameEnabled)
        {
            if (!dead && Input.GetMouseButtonDown(0))
                PlaceBlock();
        }
	}

    private void PlaceBlock()
    {
        MeshRenderer lastBlock = pileContainer.lastBlockMesh;
        MeshRenderer currentBlock = pileContainer.currentBlockMesh;

        Block lastBlockAI = pileContainer.lastBlockAI;
        Block curBlockAI = pileContainer.currentBlockAI;

        Vector3 lastPos = lastBlock.transform.position;
        // Heights are zeroed so only the horizontal offset is measured.
        lastPos.y = 0;
        Vector3 curPos = currentBlock.transform.position;
        curPos.y = 0;

        distance = Vector3.Distance(lastPos, curPos);

        float sideSize = 0;
        string moveDirection = string.Empty;
        if (curBlockAI.direction == Block.Direction.left)
        {
            moveDirection = "left";
            // A left-moving block slides along x and a right-moving one along z, and sideSize is
            // the last block's world size on that axis.
            sideSize = lastBlock.bounds.size.x;
        }

        if (curBlockAI.direction == Block.Direction.right)
        {
            moveDirection = "right";
            sideSize = lastBlock.bounds.size.z;
        }

        // A distance at or beyond the side leaves no overlap. With a side of 1 and a distance of
        // 1, the block is lost.
        if (distance >= sideSize)
        {
            Die(curBlockAI);
            return;
        }
        else if (distance <= perfectPlacementTollerance)
        {
            // The block snaps exactly one pile step above the last block, so small offsets do not
            // add up over the stack.
            currentBlock.transform.position = lastBlock.transform.position + (Vector3.up * pileContainer.yOffset);
            placedBlockScore.AssignPerfectPlacementPoint(curBlockAI);
            SpawnNew(curBlockAI, currentBlock.transform.position);

            return;
        }
        else
        {
            placedBlockScore.WrongPlacement();
            // With a side of 1 and a distance of 0.3, the kept block is 0.7 wide and the falling
            // piece is 0.3 wide.
            float cutSize = sideSize - distance;
            float fallingCutSize = sideSize - cutSize;

            Vector3 scale = currentBlock.transform.localScale;
            Vector3 fallingScale = scale;

            if (moveDirection == "left")
            {
                scale.x = cutSize;
                fallingScale.x = fallingCutSize;
            }

            if (moveDirection == "right")
            {
                scale.z = cutSize;
                fallingScale.z = fallingCutSize;
            }

            currentBlock.transform.localScale = scale;

            // This is true when the block overshot toward the positive side of the last block on
            // the moving axis.
            bool edgeSidePlaced = false;

            if (moveDirection == "left")
            {
                if (currentBlock.transform.position.x > lastBlock.transform.position.x)
                {
                    edgeSidePlaced = true;
                }
            }

            if (moveDirection == "right")
            {
                if (currentBlock.transform.position.z > lastBlock.transform.position.z)
                {
                    edgeSidePlaced = true;
                }
            }


            float edgeSideSize = 0;
            if (moveDirection == "left")
            {
                // The bounds are read after the rescale, so they give the trimmed width.
                edgeSideSize = currentBlock.bounds.size.x;
            }

            if (moveDirection == "right")
            {
                edgeSideSize = currentBlock.bounds.size.z;
            }


            Vector3 pos = lastBlock.transform.position;
            pos.y = currentBlock.transform.position.y;

            Vector3 fallingPos = pos;


            float semiEdgeSide = edgeSideSize / 2;

            if (moveDirection == "left")
            {
                float semiFallingCutSize = fallingScale.x / 2;
                if (edgeSidePlaced)
                {
                    // The kept part is aligned to the edge it overshot. With a side of 1 and a
                    // kept width of 0.7, its center sits 0.5 - 0.35 = 0.15 from the last block's
                    // center, and the falling piece sits 0.5 + 0.15 = 0.65 from it.
                    pos.x += (sideSize / 2) - semiEdgeSide;
                    fallingPos.x += (sideSize / 2) + semiFallingCutSize;
                }
                else
                {
                    pos.x -= (sideSize / 2) - semiEdgeSide;
                    fallingPos.x -= (sideSize / 2) + semiFallingCutSize;
                }
            }

            if (moveDirection == "right")
            {
                float semiFallingCutSize = fallingScale.z / 2;
                if (edgeSidePlaced)
                {
                    pos.z += (sideSize / 2) - semiEdgeSide;
                    fallingPos.z += (sideSize / 2) + semiFallingCutSize;
                }
                else
                {
                    pos.z -= (sideSize / 2) - semiEdgeSide;
                    fallingPos.z -= (sideSize / 2) + semiFallingCutSize;
                }
            }

            currentBlock.transform.position = pos;

            SpawnNew(curBlockAI, pos);

            // The copy is made from the already trimmed block, then rescaled to the cut-off size
            // and set to fall.
            GameObject go = Instantiate(currentBlock.gameObject, fallingPos, Quaternion.identity) as GameObject;
            Block goBlock = go.GetComponent<Block>();
            goBlock.SetFallingBlock();
            go.transform.localScale = fallingScale;
        }
    }

    private void Die(Block currentBlock)
    {
        // Movement stops and the block falls, the camera zooms out to show the whole pile, and
        // then the manager ends the game.
        currentBlock.enableMovement = false;
        currentBlock.SetFallingBlock();
        placedBlockScore.SetFullView();
        dead = true;
        gameManager.gameOver();
    }

    private void SpawnNew(Block curBlockAI, Vector3 position)
    {
        // Scoring runs first, so the camera raise in AssignPlacePoint counts this block before the
        // next one spawns.
        placedBlockScore.AssignPlacePoint();
        pileContainer.SetLastBlock();
        curBlockAI.RevertDirection();
        pileContainer.SpawnBlockFromCurrent(position);

        // increment check
        if(distance <= perfectPlacementTollerance && (placedBlockScore.perfectPlacement >= placedBlockScore.perfectDropMaxPoint))
        {
            // distance still holds the value from PlaceBlock, so this runs only for a perfect drop
            // within a streak of at least perfectDropMaxPoint. It targets the block the pile now
            // reports as current.
            pileContainer.currentBlockAI.TriggerIncrement();
        }


        // The placed block stops moving, leaving only the newly spawned block in motion.
        curBlockAI.enableMovement = false;

        // shift colors

        colorsHandler.ShiftOnCubePlacement();
    }
}
