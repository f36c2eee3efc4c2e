using UnityEngine;

public class ColorsHandler : MonoBehaviour {
    public PileContainer pileContainer;
    public Color startColor, endColor;
    public float shiftStep = 0.1f;

    private float shift;

    public void ShiftOnCubePlacement()
    {
        // The colour moves a step towards endColor with each placed block, then back.
        shift += shiftStep;
        float t = shift % 2;
        if (t > 1)
        {
            t = 2 - t;
        }
        pileContainer.currentBlockMesh.material.color = Color.Lerp(startColor, endColor, t);
    }
}
