// Starts the game on the stand-in engine: builds the scene and runs three seconds of frames.
using UnityEngine;

Scene.Build();
EngineLoop.RunFrames(180);
Debug.Log("MapPanel centred on stage " + (StageManager.HighestStage + 1) + " at y " + (-MapPanel.GetInstance().transform.localPosition.y));
