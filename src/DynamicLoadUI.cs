/*
 * Drives a demo screen with three buttons: one downloads marker images with their asset bundles
 * and registers them with VoidAR, one removes the first configured marker, and one returns to the
 * AllDemo scene. Start fills the config list before wiring the buttons. Every button sends its
 * press to OnClick, which compares the sender with the stored button objects. The add path runs
 * the LoadGameObjects coroutine, which reads the same list that the remove path reads.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using CaptureAndSaveLib;

using System.Collections.Generic;

public class DynamicLoadUI : MonoBehaviour {
    GameObject addMarker;
    GameObject exit;
    GameObject delMarker;

    /// <summary>
    /// Pairs of image URL and bundle URL. initConfig puts one local entry here, and the remove
    /// button reads only index 0, so the list must not be empty when delMarker is pressed.
    /// </summary>
    List<JPGUrl2ImageTargetUrl> jpgUrl2targetUrl = new List<JPGUrl2ImageTargetUrl>();
    /// <summary>
    /// Set at the start of LoadGameObjects and cleared after its addTargets call.
    /// </summary>
    bool isLoading;

    // Use this for initialization
    void initConfig()
    {
        JPGUrl2ImageTargetUrl item = new JPGUrl2ImageTargetUrl();
        item.ImageTargetURL = Application.streamingAssetsPath + "/android/cubeTest.assetbundle";
        item.JpgNameURL = Application.streamingAssetsPath + "/1yuan.jpg";
        // Copied into isMarkerLocal of each target that LoadGameObjects builds from this entry.
        item.isLocalImage = true;

        jpgUrl2targetUrl.Add(item);
    }

    void Start()
    {
        // Must run before any button is wired, because both OnClick and LoadGameObjects index into
        // jpgUrl2targetUrl.
        initConfig();

        // GameObject.Find returns null when no active object has this name, and the GetComponent
        // call on the next line then throws.
        addMarker = GameObject.Find("addMarker");
        Button btn_addMarker = addMarker.GetComponent<Button>();
        btn_addMarker.onClick.AddListener(() => {
            OnClick(addMarker);
        });

        delMarker = GameObject.Find("delMarker");
        Button btn_delMarker = delMarker.GetComponent<Button>();
        btn_delMarker.onClick.AddListener(() => {
            OnClick(delMarker);
        });

        exit = GameObject.Find("Exit");
        Button btn_exit = exit.GetComponent<Button>();
        btn_exit.onClick.AddListener(() => {
            OnClick(exit);
        });
    }

    void OnGUI()
    {
    }

    //---------------------------based methods---------------------------------
    public void OnClick(GameObject sender)
    {

        if (sender == addMarker)
        {
            Debug.Log(" add marker");
            StartCoroutine(LoadGameObjects());
        }
        else if (sender == exit)
        {
            Application.LoadLevel("AllDemo");
        }
        else if (sender == delMarker)
        {

            // Removal is keyed by the image URL, the same key LoadGameObjects checks with
            // isMarkerExist before loading.
            if (VoidAR.GetInstance().isMarkerExist(jpgUrl2targetUrl[0].JpgNameURL))
            {

                VoidAR.GetInstance().removeTarget(jpgUrl2targetUrl[0].JpgNameURL);

            }

        }


    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnPreRender()
    {
    }

    void OnPostRender()
    {
    }

    /// <summary>
    /// Loads each marker not yet registered, one download at a time, and hands them all to VoidAR
    /// in a single addTargets call after the loop. Entries whose image or bundle fails are logged
    /// and skipped; the call still runs if the list is empty. A press while a load runs is ignored.
    /// </summary>
    IEnumerator LoadGameObjects() {
        if (isLoading) yield break;
        isLoading = true;
        List<VoidAR.Image2ImageTarget> image2ImageTargetes = new List<VoidAR.Image2ImageTarget>();
        foreach (JPGUrl2ImageTargetUrl item in jpgUrl2targetUrl)
        {
            if (!VoidAR.GetInstance().isMarkerExist(item.JpgNameURL)) {
                WWW filedata = new WWW(item.JpgNameURL);
                yield return filedata;

                if (filedata.error != null)
                {
                    Debug.Log("Can not Load " + item.JpgNameURL);
                }
                else {
                    WWW bundle = new WWW(item.ImageTargetURL);
                    yield return bundle;

                    if (bundle.error != null)
                    {
                        Debug.Log("Can not Load " + item.ImageTargetURL);
                    }
                    else {
                        VoidAR.Image2ImageTarget item1 = new VoidAR.Image2ImageTarget();

                        item1.imageUrl = item.JpgNameURL;
                        item1.isMarkerLocal = item.isLocalImage;
                        // The bundle's mainAsset is instantiated as the target object.
                        // Unload(false) afterwards frees the bundle but keeps this instance.
                        item1.ImageTarget = (GameObject)Instantiate(bundle.assetBundle.mainAsset);
                        // The target carries the raw JPG bytes as well as the image URL.
                        item1.imagedata = filedata.bytes;
                        image2ImageTargetes.Add(item1);
                        bundle.assetBundle.Unload(false);
                    }
                }
            }
        }
        VoidAR.GetInstance().addTargets(image2ImageTargetes);
        isLoading = false;
    }
}
