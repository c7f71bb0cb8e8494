/*
 * Draws a scrollable credits sheet with immediate-mode GUI while showCredit is set, which
 * displayCredit turns on and nothing here turns off. Update turns the mouse wheel, drags and the
 * two arrow buttons into a target offset preY, then eases the shown offset hol toward it. OnGUI
 * reads hol to shift the text. Both offsets are clamped to 0..max every frame, so while max stays
 * at its default of 0 the list cannot scroll.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class credit : MonoBehaviour
{
    public Texture paperTexEn;
    public Texture paperTexJp;
    public bool showCredit;
    public Texture lineTex;
    public string text;
    public float hol;
    public Texture upButtonTex, downButtonTex;
    public float lastY, preY;
    public Vector3 mp;
    public bool moving;
    public float max;

    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
        if (!showCredit) return;
        // The paper texture is drawn in the outer group's local coordinates, so it fills the group
        // exactly.
        GUI.BeginGroup(system.scaleRect(20, 20, 350, 490));
        if (system.language == "English") GUI.DrawTexture(system.scaleRect(0, 0, 350, 490), paperTexEn);
        else if (system.language == "Japanese") GUI.DrawTexture(system.scaleRect(0, 0, 350, 490), paperTexJp);

        // f is the row width, h the row height and i the running row index. Each i++ moves down
        // one row, so five entries of text, link and divider fill 15 rows, 600 tall. Each divider
        // is int(270*0.033) = 8 high.
        int f = 270, h = 40, i = 0;
        // This group clips the list to a 280 by 400 window under the sheet's heading.
        GUI.BeginGroup(system.scaleRect(30, 100, 280, 400));
        if (system.language == "English")
        {
            // The list moves up 90 units per unit of hol before scaling, so hol 1.5 gives a y of
            // -135.
            GUI.BeginGroup(system.scaleRect(0, (int)Mathf.Round(hol * -90f), 280, 600));
            system.text(system.scaleRect(0, i++ * h, f, h), "Kenta Mori: Did the programming, 3D modeling, 2D art and game design.");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "kentamori.example")) system.openURL("http://www.kentamori.example");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "Unity3D: Game engine used to build this game");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "unity3d.com")) system.openURL("http://unity3d.com/");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "DOVA SYNDROME: Where the music, 'eat it fun' is from.");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "dova-s.jp")) system.openURL("http://dova-s.jp/");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "Sound Library: Where some of the sound effects are from.");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "www.sfxlibrary.example")) system.openURL("http://www.sfxlibrary.example/sound-library.html");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "Mika Ueno: The one who says 'FINISH!'");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "studentweb.college.example/2013/mikaueno_2013_web")) system.openURL("http://studentweb.college.example/2013/mikaueno_2013_web/index.html");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            GUI.EndGroup();
        }
        else if (system.language == "Japanese")
        {
            GUI.BeginGroup(system.scaleRect(0, (int)Mathf.Round(hol * -90f), 280, 600));
            system.text(system.scaleRect(0, i++ * h, f, h), "森 健太: プログラミング、３Dモデリング、２Dアート、 ゲームデザインをしました。");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "kentamori.example")) system.openURL("http://www.kentamori.example");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "Unity3D: ビルドに使用さていただいた ゲームエンジンです。");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "unity3d.com")) system.openURL("http://unity3d.com/");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "DOVA SYNDROME: 「eat it fun」という曲を 使わせていただきました。");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "dova-s.jp")) system.openURL("http://dova-s.jp/");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "Sound Library: いくつかの効果音を 使わせていただきました。");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "www.sfxlibrary.example")) system.openURL("http://www.sfxlibrary.example/sound-library.html");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            system.text(system.scaleRect(0, i++ * h, f, h), "Mika Ueno: 「FINISH」と 叫んでいただきました。");
            if (system.textButton(system.scaleRect(0, i++ * h, f, h), "studentweb.college.example/2013/mikaueno_2013_web")) system.openURL("http://studentweb.college.example/2013/mikaueno_2013_web/index.html");
            GUI.DrawTexture(system.scaleRect(0, i++ * h, f, (int)(f * 0.033f)), lineTex);

            GUI.EndGroup();
        }
        GUI.EndGroup();
        GUI.EndGroup();
        // Each arrow appears only when the target can still move that way. A press steps the
        // target by one unit (90 before scaling), and the clamp keeps it within 0..max.
        if (preY < max) if (system.iconButton(system.scaleRect(200, 440, 40, 40), downButtonTex)) { preY += 1f; preY = Mathf.Clamp(preY, 0f, max); }
        if (preY > 0) if (system.iconButton(system.scaleRect(260, 440, 40, 40), upButtonTex)) { preY -= 1f; preY = Mathf.Clamp(preY, 0f, max); }
    }

    public virtual void displayCredit()
    {
        showCredit = true;
    }

    public virtual void Update()
    {
        // The y is flipped so it grows downward like GUI rectangles, which lets the drag hit test
        // use the sheet's rect directly.
        mp = Input.mousePosition;
        mp.y = Screen.height - mp.y;
        if (!showCredit) return;
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // The sign is inverted, so a negative wheel value raises the target by two units per
            // axis unit.
            preY += Input.GetAxis("Mouse ScrollWheel") * -2f;
        }
        if (Input.GetButton("Fire1"))
        {
            if (system.scaleRect(20, 20, 350, 490).Contains(mp))
            {
                // The first held frame only records y. Later frames add the drag distance divided
                // by 80*scale, so dragging up 80 scaled pixels raises hol by one. Copying hol into
                // preY makes a drag move the list directly, without easing.
                if (!moving) { lastY = mp.y; moving = true; }
                else { hol += (lastY - mp.y) / (80f * system.scale); lastY = mp.y; }
                preY = hol;
            }
        }
        else moving = false;
        if (max < 0) max = 0;
        // Otherwise hol moves toward preY at 4 units per second, so a one-step button press
        // settles in 0.25 s.
        if (preY != hol) hol = Mathf.MoveTowards(hol, preY, Time.deltaTime * 4f);
        hol = Mathf.Clamp(hol, 0f, max);
        preY = Mathf.Clamp(preY, 0f, max);
    }
}
