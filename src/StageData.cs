/*
 * Picks, for a given stage number, which shared data arrays the instance works with, and hands out
 * one shared StageData instance. GetStageFrameDataArray first points all six _data fields at the
 * default arrays, then a switch on the stage swaps in a stage-specific volution array or, for two
 * stages, a stage-specific mud array. The method returns nothing, so its result lives only in
 * those fields for the rest of the partial class to read. GetInstance creates the instance on its
 * first call and returns that same object afterwards.
 */
using UnityEngine;

public partial class StageData
{
    /// <summary>
    /// Every field is reset to its default before the switch. Without that reset, a field
    /// overridden for an earlier stage would carry over into the next stage that has no override.
    /// For example, calling with 58 and then 5 leaves _dataMud at the default array, not
    /// stage58MudData.
    /// </summary>
    private void GetStageFrameDataArray(int stage)
    {
        // These are assignments, not copies: GetStageData copies the selected arrays, so the
        // shared default arrays are never written.
        _dataArrow = stageDefaultArrowData;
        _dataBorder = stageDefaultBorderData;
        _dataVolution = stageDefaultVolutionData;
        _dataColor = stageDefaultColorMuskData;

        // Sand, arrow, border and color are never overridden in this method, so every stage gets
        // their defaults. Mud is replaced only for stages 58 and 59.
        _dataSand = stageDefaultSandData;
        _dataMud = stageDefaultMudData;


        // Each case replaces at most one field. A stage that is not listed, including a negative
        // or very large number, matches no case and keeps all defaults. Giving a stage its own
        // array therefore means adding a case here.
        switch (stage)
        {
            case 4:
                _dataVolution = stage4VolutionData;
                break;
            case 9:
                _dataVolution = stage9VolutionData;
                break;
            case 31:
                _dataVolution = stage31VolutionData;
                break;
            case 38:
                _dataVolution = stage38VolutionData;
                break;
            case 41:
                _dataVolution = stage41VolutionData;
                break;
            case 42:
                _dataVolution = stage42VolutionData;
                break;
            case 43:
                _dataVolution = stage43VolutionData;
                break;
            case 48:
                _dataVolution = stage48VolutionData;
                break;
            case 56:
                _dataVolution = stage56VolutionData;
                break;
            case 57:
                _dataVolution = stage57VolutionData;
                break;
            // Stages 58 and 59 swap the mud array instead of the volution array, so their volution
            // data stays at the default.
            case 58:
                _dataMud = stage58MudData;
                break;
            case 59:
                _dataMud = stage59MudData;
                break;
            case 60:
                _dataVolution = stage60VolutionData;
                break;
            case 69:
                _dataVolution = stage69VolutionData;
                break;
            case 78:
                _dataVolution = stage78VolutionData;
                break;
            case 91:
                _dataVolution = stage91VolutionData;
                break;
            case 92:
                _dataVolution = stage92VolutionData;
                break;
            case 93:
                _dataVolution = stage93VolutionData;
                break;
            case 94:
                _dataVolution = stage94VolutionData;
                break;
            case 96:
                _dataVolution = stage96VolutionData;
                break;
            case 97:
                _dataVolution = stage97VolutionData;
                break;
            case 98:
                _dataVolution = stage98VolutionData;
                break;
            case 99:
                _dataVolution = stage99VolutionData;
                break;
            case 100:
                _dataVolution = stage100VolutionData;
                break;
            case 194:
                _dataVolution = stage194VolutionData;
                break;
            case 195:
                _dataVolution = stage195VolutionData;
                break;
            case 196:
                _dataVolution = stage196VolutionData;
                break;
            case 200:
                _dataVolution = stage200VolutionData;
                break;
            case 221:
                _dataVolution = stage221VolutionData;
                break;
            case 222:
                _dataVolution = stage222VolutionData;
                break;
            case 223:
                _dataVolution = stage223VolutionData;
                break;
            case 224:
                _dataVolution = stage224VolutionData;
                break;
            case 225:
                _dataVolution = stage225VolutionData;
                break;
            case 226:
                _dataVolution = stage226VolutionData;
                break;
            case 227:
                _dataVolution = stage227VolutionData;
                break;
            case 228:
                _dataVolution = stage228VolutionData;
                break;
            case 229:
                _dataVolution = stage229VolutionData;
                break;
            case 230:
                _dataVolution = stage230VolutionData;
                break;
            case 231:
                _dataVolution = stage231VolutionData;
                break;
            case 232:
                _dataVolution = stage232VolutionData;
                break;
            case 233:
                _dataVolution = stage233VolutionData;
                break;
            case 234:
                _dataVolution = stage234VolutionData;
                break;
            case 235:
                _dataVolution = stage235VolutionData;
                break;
            case 236:
                _dataVolution = stage236VolutionData;
                break;
            case 237:
                _dataVolution = stage237VolutionData;
                break;
            case 238:
                _dataVolution = stage238VolutionData;
                break;
            case 239:
                _dataVolution = stage239VolutionData;
                break;
            case 240:
                _dataVolution = stage240VolutionData;
                break;

            case 274:
                _dataVolution = stage274VolutionData;
                break;

            // Stage 299 has its own case but, like the default branch, changes nothing.
            case 299:
                break;
            default:
                break;
        }
    }

    public static StageData GetInstance()
    {
        // The instance is built only while _instance is still null, so every later call returns
        // the object made on the first call.
        if (_instance == null)
        {
            _instance = new StageData();
        }
        return _instance;
    }
}
