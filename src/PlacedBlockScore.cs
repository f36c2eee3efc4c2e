/*
 * Keeps placement counts for the stacking game and moves the camera in response. PlayerController
 * reports each drop through AssignPerfectPlacementPoint for an exact drop, WrongPlacement for a
 * trimmed one, and AssignPlacePoint for each block that stays on the pile. Perfect drops raise the
 * drop-sound pitch and queue effect prefabs, which Update spawns one at a time. From the third
 * placed block on, the camera rises one pile step per block, and SetFullView zooms the
 * orthographic camera out by the block count. Flags set by these calls are acted on in Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PlacedBlockScore : MonoBehaviour {

    public Game5Manager gameManager;

    public PileContainer pileContainer;
    public Camera camera;

    public int perfectDropMaxPoint = 3;

    private int spawnablePerfectPlacements;
    private int minPlacePoint = 3;
    public int placedBlocks, perfectPlacement;
    private float targetIncrement, incrementOrtographicSize;

    public Transform cameraTransform;

    private float raiseOffset, targetRaiseValue, currentRaiseValue;
    private bool raiseCam;

    private float spawnTimerValue = 0.11f;
    private float minDropSoundPitch = 0.8f;
    private float maxDropSoundPitch = 1.2f;
    private float pitchIncrement = 0.1f;

    public bool debugRaiseCamera, debugSetFullView;
    private bool debugSpawnPerfectPlacements;

    private float spawnTimer;
    private Block curBlock;
    private AudioController audioController;
    private float pitchValue;

    void Start () {
        pitchValue = minDropSoundPitch;
        // Each raise moves the camera by the pile's per-block height.
        raiseOffset = pileContainer.yOffset;
        // Current and target values start out equal, so neither the raise nor the zoom moves until
        // something changes a target.
        ResetCameraRaiseValue();
        spawnTimer = spawnTimerValue;
        audioController = GameObject.Find("AudioController").GetComponent<AudioController>();
	}

    public void ResetCameraRaiseValue()
    {
        currentRaiseValue = cameraTransform.position.y;
        targetRaiseValue = currentRaiseValue;
        incrementOrtographicSize = camera.orthographicSize;
        targetIncrement = incrementOrtographicSize;
    }

    private void PlayDropSound()
    {
        audioController.dropSound.pitch = pitchValue;
        audioController.dropSound.Play();
    }

    private void SpawnPerfectPlacementEffects()
    {
        Vector3 pos = curBlock.transform.position;

        // Effects appear half a pile step below the block's center.
        float pileOffset = pileContainer.yOffset / 2;
        pos.y -= pileOffset;

        Vector3 size = curBlock.transform.localScale;

        // Spawns are throttled to one per 0.11 s. The timer starts full, so the very first effect
        // spawns at once. A streak of 2 spawns two effects about 0.11 s apart.
        if (spawnTimer < spawnTimerValue)
        {
            spawnTimer += Time.deltaTime;
        }
        else if (spawnTimer >= spawnTimerValue)
        {
            spawnTimer = 0;
            GameObject go = (GameObject)Instantiate(Resources.Load("PerfectPlacementEffect"), pos, Quaternion.identity);
            go.transform.localScale = size;

            spawnablePerfectPlacements--;

            if (spawnablePerfectPlacements <= 0)
            {
                debugSpawnPerfectPlacements = false;
            }
        }
    }


    void Update () {
        
        if (debugSpawnPerfectPlacements)
        {
            SpawnPerfectPlacementEffects();
        }

        if (debugRaiseCamera)
        {
            EnableRaisment();
        }

        if (raiseCam)
        {
            Raise();
        }

        if (debugSetFullView)
        {
            SetFullView();
        }

        // Each frame the size covers a deltaTime fraction of the remaining gap. A target of 0
        // disables the zoom.
        if(targetIncrement != 0 && incrementOrtographicSize != targetIncrement)
        {
            incrementOrtographicSize = Mathf.Lerp(incrementOrtographicSize, targetIncrement, 1 * Time.deltaTime);
            camera.orthographicSize = incrementOrtographicSize;
        }
	}

    public void WrongPlacement()
    {
        perfectPlacement = 0;
        pitchValue = minDropSoundPitch;
        audioController.wrongDropSound.Play();
    }

    public void AssignPerfectPlacementPoint(Block currentBlock)
    {
        curBlock = currentBlock;

        debugSpawnPerfectPlacements = true;
        perfectPlacement++;
        PlayDropSound();
        // The sound plays before the step, so consecutive perfect drops play at 0.8, 0.9, 1.0 and
        // so on, capped at 1.2.
        pitchValue += pitchIncrement;
        pitchValue = Mathf.Clamp(pitchValue, minDropSoundPitch, maxDropSoundPitch);

        spawnablePerfectPlacements = perfectPlacement;
        // The effect count equals the current streak clamped to 1..5, so a third perfect drop in a
        // row spawns three effects.
        spawnablePerfectPlacements = Mathf.Clamp(spawnablePerfectPlacements, 1, 5);

        // With the default of 3, the third consecutive perfect drop and every one after it also
        // call TriggerIncrement on the block.
        if (perfectPlacement >= perfectDropMaxPoint)
        {
            SpecialResize(currentBlock);
        }
    }

    private void SpecialResize(Block currentBlock)
    {
        currentBlock.TriggerIncrement();
    }

    public void SetFullView()
    {
        debugSetFullView = false;

        incrementOrtographicSize = camera.orthographicSize;
        float factor = 0.1f;
        // Each placed block widens the view by 0.1, so 20 blocks add 2 to the current size.
        targetIncrement = incrementOrtographicSize + (factor * placedBlocks);
    }

    private void EnableRaisment()
    {
        debugRaiseCamera = false;
        // Adding to the target rather than to the camera's position lets raises requested during a
        // move stack up.
        targetRaiseValue = targetRaiseValue + raiseOffset;
        raiseCam = true;
    }

    private void Raise()
    {   
        if (currentRaiseValue != targetRaiseValue)
        {
            Vector3 pos = cameraTransform.position;
            // Each frame covers a 3 * deltaTime fraction of the remaining distance.
            currentRaiseValue = Mathf.Lerp(pos.y, targetRaiseValue, 3 * Time.deltaTime);
            pos.y = currentRaiseValue;
            cameraTransform.position = pos;
        }
        else
        {
            raiseCam = false;
        }
    }

    public void AssignPlacePoint()
    {
        gameManager.scoreHandler.increaseScore();

        placedBlocks++;
        
        // Since minPlacePoint is 3, the first two blocks leave the camera where it is.
        if(placedBlocks >= minPlacePoint)
        {
            EnableRaisment();
        }
    }
}
