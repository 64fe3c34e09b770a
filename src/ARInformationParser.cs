/*
 * Links an AR object to ARData. SetARObject stores the object and the MediaPlayerCtrl on its
 * VideoController child, and UpdateARData then loads VideoUrl into that player, doing nothing
 * until SetARObject has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ARInformationParser {

    private GameObject mARObject;
    private MediaPlayerCtrl mMediaPlayerCtrl;
    private string mType;

    public ARInformationParser(){}

    public void UpdateARData(ARData arData)
    {
        if(mARObject != null)
        {
            mMediaPlayerCtrl.Load(arData.VideoUrl);
        }
    }

    public void SetARObject(GameObject arObject)
    {
        mARObject = arObject;

        Transform form = arObject.transform;
        mMediaPlayerCtrl = form.Find("VideoController").GetComponent<MediaPlayerCtrl>();
    }

}
