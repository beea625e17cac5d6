/*
 * Build runs through Engine.sceneBuilder inside Engine.LoadLevel and creates each scene in code.
 * Obj makes a named object under an optional parent, Add attaches a component and sets its fields,
 * and Wire gives an object an OnClick message that calls a script's handler. The scenes share
 * helpers for the camera with VoidARMain, UI buttons, markers and the video marker, which Cloud
 * reuses. Objects made inactive here stay hidden until a script shows them, since LoadLevel
 * activates only objects that are active once Build returns.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as Unity would load them: each object with the name that the scripts look up, and the
/// components and fields that they need. Engine scenes are data; these are their plainest form.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            // AllDemo builds no objects.
            case "AllDemo": break;
            case "Image": Image(); break;
            case "DynamicLoad": DynamicLoad(); break;
            case "Shape": Shape(); break;
            case "Video": Video(); break;
            case "Cloud": Cloud(); break;
            case "Equipment": Equipment(); break;
            // An unknown name only logs an error: the previous scene is already destroyed, so
            // nothing is left, and Host still reports a load.
            default: Debug.LogError("Scene '" + name + "' couldn't be loaded"); break;
        }
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject o = new GameObject(name);
        if (parent) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The callback sets fields within the same build, so every value is in place before the first
    /// frame's Start.
    /// </summary>
    static T Add<T>(GameObject o, Action<T> set = null) where T : Component, new()
    {
        T c = o.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>The OnClick handler that a scene wires to an NGUI button.</summary>
    public class OnClickWiring : MonoBehaviour
    {
        public Action handler;
        /// <summary>
        /// Host.Click sends OnClick by name, which lands here and runs the handler that Wire
        /// stored.
        /// </summary>
        void OnClick() { handler(); }
    }

    static void Wire(GameObject button, Action handler) { Add<OnClickWiring>(button, w => w.handler = handler); }

    static GameObject Camera()
    {
        GameObject camera = Obj("MainCamera");
        // Every scene's camera carries VoidARMain, and each scene adds its own UI script beside
        // it.
        Add<VoidARMain>(camera);
        return camera;
    }

    static GameObject Button(string name)
    {
        GameObject button = Obj(name);
        Add<Button>(button);
        return button;
    }

    /// <summary>A marker with its quad and its model.</summary>
    static GameObject Marker(string image, GameObject model)
    {
        // Named from the image file: 1yuan.jpg gives Marker_1yuan.jpg, which show can look up.
        GameObject marker = Obj("Marker_" + image);
        Obj("MarkerQuad", marker);
        // The model becomes a child of the marker beside MarkerQuad, and Marker's model field
        // points at the same object.
        model.transform.parent = marker.transform;
        Add<Marker>(marker, m => { m.imageFilePath = image; m.model = model; });
        return marker;
    }

    static void Image()
    {
        Add<ImageUI>(Camera());
        Button("Exit");
        Marker("1yuan.jpg", Obj("Cube"));
    }

    static void DynamicLoad()
    {
        Add<DynamicLoadUI>(Camera());
        Button("addMarker");
        Button("delMarker");
        Button("Exit");
    }

    static void Shape()
    {
        GameObject camera = Camera();
        // Only Shape's camera starts with tracking set.
        camera.GetComponent<VoidARMain>().tracking = true;
        Add<ShapeUI>(camera);
        Button("add");
        Button("clear");
        Button("Exit");
        Add<Image>(Obj("Image"));
    }

    static void Video()
    {
        Add<VideoUI>(Camera());
        Button("Exit");
        VideoMarker();
    }

    /// <summary>The video marker, its play button with the video size sign, the black border and the Canvas.</summary>
    static void VideoMarker()
    {
        Obj("Canvas");
        GameObject video = Obj("Video");
        Add<Renderer>(video);
        // The video file sits under Application.streamingAssetsPath, and it is fitted to its
        // marker by the FIT scale mode.
        Add<VideoBehaviour>(video, v => { v.path = Application.streamingAssetsPath + "/video.y4m"; v.scaleMode = VideoBehaviour.ScaleMode.FIT; });
        Marker("video.jpg", video);
        // BlackBorder starts inactive at the root, not under the video, so PlayButton reaches it
        // only through dirblackmessage.
        GameObject border = Obj("BlackBorder", null, false);
        Add<BlackDirMessage>(border);
        GameObject play = Obj("PlayButton");
        Obj("dirvideosize", play);
        Add<UISprite>(play);
        PlayButton button = Add<PlayButton>(play, b => b.dirblackmessage = border);
        // PlayButton has a UISprite but no Button, so Host.Click takes the SendMessage path and
        // Wire routes that to PlayButton.Onclick.
        Wire(play, button.Onclick);
    }

    static void Cloud()
    {
        GameObject camera = Camera();
        GameObject loading = Obj("Loading");
        Add<UISprite>(loading);
        Add<loading>(loading);
        Add<CloudUI>(camera, c => c.loading = loading);
        Add<CaptureAndSave>(camera);
        GameObject monster = Obj("MonsterModel");
        monster.tag = "monster";
        GameObject animated = Obj("Monster", monster);
        Add<Animation>(animated);
        Add<hitmoxing>(animated);
        Marker("monster.jpg", monster);
        VideoMarker();

        GameObject codeButton = Obj("CodeButton");
        GameObject codeOff = Obj("CodeOff", codeButton);
        // CodeOn starts hidden while CodeOff shows; the scripts below switch between them and
        // CodeWindow through their fields.
        GameObject codeOn = Obj("CodeOn", codeButton, false);
        GameObject window = Obj("CodeWindow", null, false);
        GameObject input = Obj("CodeInput", window);
        Add<UIInput>(input);
        GameObject submit = Obj("Submit", window);
        // Add returns the component, so its Onclick is wired in the same statement after its
        // fields are set.
        Wire(submit, Add<sumbitma>(submit, s => { s.maon = codeOn; s.maoff = codeOff; s.mavalue = input; }).Onclick);
        Wire(codeOff, Add<maturnoff>(codeOff, m => m.inputfiledObject = window).Onclick);
        Wire(codeOn, Add<maturnon>(codeOn, m => m.inputfiledObject = window).Onclick);

        GameObject dialog = Obj("ReportDialog", null, false);
        GameObject send = Obj("Send", dialog);
        // Send is the only object any scene builds with a Collider, so it is the one place where
        // Host.Click can refuse a tap for a disabled collider.
        Add<Collider>(send);
        Add<fasongjubao>(send, f => f.magaobject = codeButton);
        Add<quxiaojubao>(Obj("Cancel", dialog), q => q.magaobject = codeButton);
        GameObject report = Obj("ReportButton");
        Add<hitjubao>(report, h => { h.dirjubao = dialog; h.magaobject = codeButton; });

        GameObject share = Obj("ShareButton", null, false);
        GameObject photo = Obj("PhotoButton");
        Add<UISprite>(photo);
        AudioSource sound = Add<AudioSource>(photo);
        Wire(photo, Add<takephoto>(photo, t => { t.music = sound; t.showbuttomshareweixin = share; t.ma = codeButton; t.jubao = report; }).Onclick);

        Add<loadthisscene>(Obj("ReloadButton"));
        Add<exitbutton>(Obj("QuitButton"));
        GameObject help = Obj("HelpWindow", null, false);
        Add<closedwindow>(help);
        Add<openwindow>(Obj("HelpButton"), o => o.window = help);
        // Both platform UIs start active; UIChange gets them through its fields.
        GameObject ios = Obj("IosUI"), android = Obj("AndroidUI");
        Add<UIChange>(Obj("UIChange"), u => { u.iosUI = ios; u.androidUI = android; });
    }

    static void Equipment()
    {
        // Each attachment comes from GameObject.CreateAsset with the item's name.
        // InvEquipment.Replace hands it to the attachment point of the item's slot.
        InvBaseItem Item(int id, string name, InvBaseItem.Slot slot, int min, int max)
        {
            return new InvBaseItem { id = id, name = name, slot = slot, minItemLevel = min, maxItemLevel = max, attachment = GameObject.CreateAsset(name) };
        }
        Add<InvDatabase>(Obj("Database"), d => d.items.AddRange(new[] {
            Item(1, "Sword", InvBaseItem.Slot.Weapon, 1, 5), Item(2, "Shield", InvBaseItem.Slot.Shield, 3, 7),
            Item(3, "Helmet", InvBaseItem.Slot.Head, 2, 4), Item(4, "Axe", InvBaseItem.Slot.Weapon, 5, 9) }));
        GameObject character = Obj("Character");
        InvEquipment equipment = Add<InvEquipment>(character);
        // InvDatabase.FindByID gives null for 99, since no item here has that ID.
        Add<EquipItems>(character, e => e.itemIDs = new[] { 1, 2, 99 });
        // Each point is named from the enum, such as WeaponPoint, and is a child of Character, so
        // InvEquipment finds it in its hierarchy; Body gets no point.
        foreach (InvBaseItem.Slot slot in new[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Head })
            Add<InvAttachmentPoint>(Obj(slot + "Point", character), a => a.slot = slot);
        Add<EquipRandomItem>(Obj("RandomButton"), e => e.equipment = equipment);
        Add<UIEquipmentSlot>(Obj("EquipmentSlot"), e => { e.equipment = equipment; e.slot = InvBaseItem.Slot.Weapon; });
        UIItemStorage storage = Add<UIItemStorage>(Obj("Backpack"));
        Add<UIStorageSlot>(Obj("StorageSlot"), s => s.storage = storage);
    }
}
