using UnityEngine;

/// <summary>
/// Holds the top of the pile and the block moving over it, and spawns each next block.
/// </summary>
public class PileContainer : MonoBehaviour {
    public float yOffset;

    public MeshRenderer lastBlockMesh, currentBlockMesh;
    public Block lastBlockAI, currentBlockAI;

    public void SetLastBlock()
    {
        lastBlockMesh = currentBlockMesh;
        lastBlockAI = currentBlockAI;
    }

    public void SpawnBlockFromCurrent(Vector3 position)
    {
        // The new block starts at one end of its path, one layer above the given position.
        Vector3 pos = position + (Vector3.up * yOffset);
        if (currentBlockAI.direction == Block.Direction.left)
        {
            pos.x -= currentBlockAI.moveRange;
        }
        else
        {
            pos.z -= currentBlockAI.moveRange;
        }

        GameObject go = Instantiate(currentBlockMesh.gameObject, pos, Quaternion.identity) as GameObject;
        currentBlockMesh = go.GetComponent<MeshRenderer>();
        currentBlockAI = go.GetComponent<Block>();
        currentBlockAI.enableMovement = true;
    }
}
