/*
 * Slides curtain pieces between their display and hide heights with iTween, one piece after
 * another.
 */
using UnityEngine;

[System.Serializable]
public class CurtainInfo {
    public GameObject curtainObj;
    public Vector3 displayPos;
    public Vector3 hidePos;
}

public class CurtainController : MonoBehaviour {

    public CurtainInfo[] curtainInfo;

    public float moveCurtainTime = 1;
    public float delayTime = 0.2f;

    #region private Method

    /// <summary>
    /// Index i waits delayTime * i, so three pieces at 0.2 start at 0, 0.2 and 0.4 seconds; only
    /// the y of each position moves, in local space.
    /// </summary>
    public void openCurtain() {
        for (int i = 0; i < curtainInfo.Length; i++) {
            GameObject go = curtainInfo[i].curtainObj;
            iTween.MoveTo(go,iTween.Hash( "y", curtainInfo[i].hidePos.y, "time",
             moveCurtainTime, "delay", delayTime * i, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));
        }
    }

    public void closeCurtain() {
        // Runs in reverse order, so the last piece starts at once and index 0 starts last.
        for (int i = curtainInfo.Length - 1; i > -1; i--) {
            GameObject go = curtainInfo[i].curtainObj;
            iTween.MoveTo(go, iTween.Hash("y", curtainInfo[i].displayPos.y,  "time",
             moveCurtainTime, "delay", delayTime * (curtainInfo.Length - 1 - i), "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));
        }
    }

    #endregion
}
