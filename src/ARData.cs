/*
 * Holds one AR target's settings as text, float and byte values: the target itself, a video and a
 * 3D model each with scale, position and rotation on the target and on screen, greenscreen keying
 * values, a logo, and three buttons with text, colours and positions. Every property has a public
 * getter and a private setter, so values change only through the matching Set method. Most setters
 * store their argument unchanged, but each URL setter first turns double quotes into spaces and
 * then trims. ARInformationParser.UpdateARData reads VideoUrl to load a video.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ARData{

    /// <summary>
    /// Sets nothing, so until a setter runs every string property is null and every numeric
    /// property is zero, and a reader must not assume any value is present.
    /// </summary>
    public ARData(){}

    /// <summary>
    /// Target and setup values are kept as raw strings that this class neither parses nor checks,
    /// so TargetSupportExpand and the rest stay as whatever text was passed.
    /// </summary>
    public string TargetName{get; private set;}
    public string TargetType{get; private set;}
    public string TargetSupportExpand{get; private set;}
    /// <summary>
    /// The OnFound and OnExpand pairs keep separate values for the two states their suffixes name,
    /// and nothing here links one to the other or fills one from the other.
    /// </summary>
    public string ButtonSetupOnFound{get; private set;}
    public string ButtonSetupOnExpand{get; private set;}
    public string LogoSetupOnFound{get; private set;}
    public string LogoSetupOnExpand{get; private set;}

    /// <summary>
    /// VideoUrl changes only through SetVideoUrl, so it holds the quote-stripped, trimmed form of
    /// what was passed.
    /// </summary>
    public string VideoUrl{get; private set;}
    /// <summary>
    /// VideoLoop is stored as text, not a bool, and is not checked here.
    /// </summary>
    public string VideoLoop{get; private set;}
    /// <summary>
    /// Scale, position and rotation are each split into separate X, Y and Z floats with one setter
    /// per axis. A caller sets a full vector with three calls, and a vector that was only partly
    /// set keeps zero on the remaining axes.
    /// </summary>
    public float VideoScaleX{get; private set;}
    public float VideoScaleY{get; private set;}
    public float VideoScaleZ{get; private set;}
    /// <summary>
    /// The OnTarget and OnScreen groups are independent sets of position and rotation, and setting
    /// one never changes the other.
    /// </summary>
    public float VideoPositionXOnTarget{get; private set;}
    public float VideoPositionYOnTarget{get; private set;}
    public float VideoPositionZOnTarget{get; private set;}
    public float VideoRotationXOnTarget{get; private set;}
    public float VideoRotationYOnTarget{get; private set;}
    public float VideoRotationZOnTarget{get; private set;}
    public float VideoPositionXOnScreen{get; private set;}
    public float VideoPositionYOnScreen{get; private set;}
    public float VideoPositionZOnScreen{get; private set;}
    public float VideoRotationXOnScreen{get; private set;}
    public float VideoRotationYOnScreen{get; private set;}
    public float VideoRotationZOnScreen{get; private set;}

    /// <summary>
    /// Model URLs are split by platform. Both go through the same quote stripping and trimming, and
    /// nothing here picks between them.
    /// </summary>
    public string ModelUrlIos{get; private set;}
    public string ModelUrlAndroid{get; private set;}
    public string ModelName{get; private set;}
    /// <summary>
    /// ModelVersion is the only int property. It is stored as given with no range check, so an
    /// unset version also reads as zero.
    /// </summary>
    public int ModelVersion{get; private set;}
    /// <summary>
    /// Interaction values for the two states are independent strings stored without checks.
    /// </summary>
    public string ModelInteractionOnFound{get; private set;}
    public string ModelInteractionOnExpand{get; private set;}
    /// <summary>
    /// ModelSpinType is free text, and the set of accepted values is not defined in this class.
    /// </summary>
    public string ModelSpinType{get; private set;}
    /// <summary>
    /// Model transform values use the same per-axis layout as the video ones, with a separate
    /// OnTarget group and OnScreen group.
    /// </summary>
    public float ModelScaleX{get; private set;}
    public float ModelScaleY{get; private set;}
    public float ModelScaleZ{get; private set;}
    public float ModelPositionXOnTarget{get; private set;}
    public float ModelPositionYOnTarget{get; private set;}
    public float ModelPositionZOnTarget{get; private set;}
    public float ModelRotationXOnTarget{get; private set;}
    public float ModelRotationYOnTarget{get; private set;}
    public float ModelRotationZOnTarget{get; private set;}
    public float ModelPositionXOnScreen{get; private set;}
    public float ModelPositionYOnScreen{get; private set;}
    public float ModelPositionZOnScreen{get; private set;}
    public float ModelRotationXOnScreen{get; private set;}
    public float ModelRotationYOnScreen{get; private set;}
    public float ModelRotationZOnScreen{get; private set;}

    /// <summary>
    /// Greenscreen colour is held as four separate byte channels, so each channel is limited to 0
    /// to 255 by its type. The setters take bytes, so a caller starting from an int must handle
    /// larger values itself.
    /// </summary>
    public byte GreenscreenColourR{get; private set;}
    public byte GreenscreenColourG{get; private set;}
    public byte GreenscreenColourB{get; private set;}
    public byte GreenscreenColourA{get; private set;}
    /// <summary>
    /// Sensitivity and smoothing are stored as plain floats, and no range is enforced here.
    /// </summary>
    public float GreenscreenSensitivity{get; private set;}
    public float GreenscreenSmooth{get; private set;}

    /// <summary>
    /// LogoUrl is cleaned the same way as the other URLs. The logo has only position values, with
    /// no scale or rotation.
    /// </summary>
    public string LogoUrl{get; private set;}
    public float LogoPositionXOn{get; private set;}
    public float LogoPositionXOnTarget{get; private set;}
    public float LogoPositionYOnTarget{get; private set;}
    public float LogoPositionZOnTarget{get; private set;}
    public float LogoPositionXOnScreen{get; private set;}
    public float LogoPositionYOnScreen{get; private set;}
    public float LogoPositionZOnScreen{get; private set;}

    /// <summary>
    /// Each of the three button groups has the same shape: status, type, action path, URL and label
    /// as text, a text colour and a button colour as RGBA bytes, and an OnTarget and an OnScreen
    /// position.
    /// </summary>
    public string Button1Status{get; private set;}
    public string Button1Type{get; private set;}
    /// <summary>
    /// Button1ActionPath is stored unchanged, unlike Button1Url, which is stripped of quotes and
    /// trimmed.
    /// </summary>
    public string Button1ActionPath{get; private set;}
    public string Button1Url{get; private set;}
    public string Button1Text{get; private set;}
    /// <summary>
    /// TextColour and Colour are two separate RGBA sets. If no setter is called, all eight channels
    /// are zero, including alpha.
    /// </summary>
    public byte Button1TextColourR{get; private set;}
    public byte Button1TextColourG{get; private set;}
    public byte Button1TextColourB{get; private set;}
    public byte Button1TextColourA{get; private set;}
    public byte Button1ColourR{get; private set;}
    public byte Button1ColourG{get; private set;}
    public byte Button1ColourB{get; private set;}
    public byte Button1ColourA{get; private set;}
    public float Button1PositionXOnTarget{get; private set;}
    public float Button1PositionYOnTarget{get; private set;}
    public float Button1PositionZOnTarget{get; private set;}
    public float Button1PositionXOnScreen{get; private set;}
    public float Button1PositionYOnScreen{get; private set;}
    public float Button1PositionZOnScreen{get; private set;}

    /// <summary>
    /// Same layout as Button1. Each button's values are independent, so setting one button never
    /// touches another.
    /// </summary>
    public string Button2Status{get; private set;}
    public string Button2Type{get; private set;}
    public string Button2ActionPath{get; private set;}
    public string Button2Url{get; private set;}
    public string Button2Text{get; private set;}
    public byte Button2TextColourR{get; private set;}
    public byte Button2TextColourG{get; private set;}
    public byte Button2TextColourB{get; private set;}
    public byte Button2TextColourA{get; private set;}
    public byte Button2ColourR{get; private set;}
    public byte Button2ColourG{get; private set;}
    public byte Button2ColourB{get; private set;}
    public byte Button2ColourA{get; private set;}
    public float Button2PositionXOnTarget{get; private set;}
    public float Button2PositionYOnTarget{get; private set;}
    public float Button2PositionZOnTarget{get; private set;}
    public float Button2PositionXOnScreen{get; private set;}
    public float Button2PositionYOnScreen{get; private set;}
    public float Button2PositionZOnScreen{get; private set;}

    /// <summary>
    /// Same layout as Button1 and Button2.
    /// </summary>
    public string Button3Status{get; private set;}
    public string Button3Type{get; private set;}
    public string Button3ActionPath{get; private set;}
    public string Button3Url{get; private set;}
    public string Button3Text{get; private set;}
    public byte Button3TextColourR{get; private set;}
    public byte Button3TextColourG{get; private set;}
    public byte Button3TextColourB{get; private set;}
    public byte Button3TextColourA{get; private set;}
    public byte Button3ColourR{get; private set;}
    public byte Button3ColourG{get; private set;}
    public byte Button3ColourB{get; private set;}
    public byte Button3ColourA{get; private set;}
    public float Button3PositionXOnTarget{get; private set;}
    public float Button3PositionYOnTarget{get; private set;}
    public float Button3PositionZOnTarget{get; private set;}
    public float Button3PositionXOnScreen{get; private set;}
    public float Button3PositionYOnScreen{get; private set;}
    public float Button3PositionZOnScreen{get; private set;}

    /// <summary>
    /// Plain setters like this one assign the argument as it is, so null and empty strings are
    /// stored without complaint.
    /// </summary>
    public void SetTargetName(string name){
        TargetName = name;
    }

    public void SetTargetType(string target){
        TargetType = target;
    }

    public void SetTargetSupportExpand(string target){
        TargetSupportExpand = target;
    }

    public void SetButtonSetupOnFound(string button){
        ButtonSetupOnFound = button;
    }

    public void SetButtonSetupOnExpand(string button){
        ButtonSetupOnExpand = button;
    }

    public void SetLogoSetupOnFound(string logo){
        LogoSetupOnFound = logo;
    }

    public void SetLogoSetupOnExpand(string logo){
        LogoSetupOnExpand = logo;
    }

    /// <summary>
    /// Callers must pass a non-null url, because Replace is called on it directly and a null
    /// argument throws NullReferenceException.
    /// </summary>
    public void SetVideoUrl(string url)
    {
        // Each double quote becomes a space rather than being removed. A quote-wrapped value such
        // as "clip.mp4" first becomes " clip.mp4 ", and the next step trims it to clip.mp4. A
        // quote in the middle, as in a"b, stays as an inner space: a b.
        url = url.Replace('"',' ');
        // Trim runs after the replacement, so the spaces left by outer quotes and any surrounding
        // whitespace are removed together.
        url = url.Trim();
        VideoUrl = url;
    }

    public void SetVideoLoop(string text){ 
        VideoLoop = text;
    }

    /// <summary>
    /// Scale setters accept any float, including zero or negative values, and nothing is clamped.
    /// </summary>
    public void SetVideoScaleX(float scale){
        VideoScaleX = scale;
    }

    public void SetVideoScaleY(float scale){
        VideoScaleY = scale;
    }

    public void SetVideoScaleZ(float scale){
        VideoScaleZ = scale;
    }

    public void SetVideoPositionXOnTarget(float position){
        VideoPositionXOnTarget = position;
    }

    public void SetVideoPositionYOnTarget(float position){
        VideoPositionYOnTarget = position;
    }

    public void SetVideoPositionZOnTarget(float position){
        VideoPositionZOnTarget = position;
    }

    public void SetVideoRotationXOnTarget(float rotation){
        VideoRotationXOnTarget = rotation;
    }

    public void SetVideoRotationYOnTarget(float rotation){
        VideoRotationYOnTarget = rotation;
    }

    public void SetVideoRotationZOnTarget(float rotation){
        VideoRotationZOnTarget = rotation;
    }

    public void SetVideoPositionXOnScreen(float position){
        VideoPositionXOnScreen = position;
    }

    public void SetVideoPositionYOnScreen(float position){
        VideoPositionYOnScreen = position;
    }

    public void SetVideoPositionZOnScreen(float position){
        VideoPositionZOnScreen = position;
    }

    public void SetVideoRotationXOnScreen(float rotation){
        VideoRotationXOnScreen = rotation;
    }

    public void SetVideoRotationYOnScreen(float rotation){
        VideoRotationYOnScreen = rotation;
    }

    public void SetVideoRotationZOnScreen(float rotation){
        VideoRotationZOnScreen = rotation;
    }

    /// <summary>
    /// Same cleanup as SetVideoUrl. The iOS and Android URLs are set separately, and neither
    /// defaults to the other.
    /// </summary>
    public void SetModelUrlIos(string url)
    {
        url = url.Replace('"',' ');
        url = url.Trim();
        ModelUrlIos = url;
    }

    public void SetModelUrlAndroid(string url)
    {
        url = url.Replace('"',' ');
        url = url.Trim();
        ModelUrlAndroid = url;
    }

    public void SetModelName(string text){ 
        ModelName = text;
    }

    public void SetModelVersion(int version){
        ModelVersion = version;
    }

    public void SetModelInteractionOnFound(string interaction){ 
        ModelInteractionOnFound = interaction;
    }

    public void SetModelInteractionOnExpand(string interaction){ 
        ModelInteractionOnExpand = interaction;
    }

    public void SetModelSpinType(string type){ 
        ModelSpinType = type;
    }

    public void SetModelScaleX(float scale){
        ModelScaleX = scale;
    }

    public void SetModelScaleY(float scale){
        ModelScaleY = scale;
    }

    public void SetModelScaleZ(float scale){
        ModelScaleZ = scale;
    }

    public void SetModelPositionXOnTarget(float position){
        ModelPositionXOnTarget = position;
    }

    public void SetModelPositionYOnTarget(float position){
        ModelPositionYOnTarget = position;
    }

    public void SetModelPositionZOnTarget(float position){
        ModelPositionZOnTarget = position;
    }

    public void SetModelRotationXOnTarget(float rotation){
        ModelRotationXOnTarget = rotation;
    }

    public void SetModelRotationYOnTarget(float rotation){
        ModelRotationYOnTarget = rotation;
    }

    public void SetModelRotationZOnTarget(float rotation){
        ModelRotationZOnTarget = rotation;
    }

    public void SetModelPositionXOnScreen(float position){
        ModelPositionXOnScreen = position;
    }

    public void SetModelPositionYOnScreen(float position){
        ModelPositionYOnScreen = position;
    }

    public void SetModelPositionZOnScreen(float position){
        ModelPositionZOnScreen = position;
    }

    public void SetModelRotationXOnScreen(float rotation){
        ModelRotationXOnScreen = rotation;
    }

    public void SetModelRotationYOnScreen(float rotation){
        ModelRotationYOnScreen = rotation;
    }

    public void SetModelRotationZOnScreen(float rotation){
        ModelRotationZOnScreen = rotation;
    }

    /// <summary>
    /// Takes a byte, so the caller must cast an int channel value. An unchecked cast of 300 wraps
    /// to 44 rather than failing.
    /// </summary>
    public void SetGreenscreenColourR(byte colour){
        GreenscreenColourR = colour;
    }

    public void SetGreenscreenColourG(byte colour){
        GreenscreenColourG = colour;
    }

    public void SetGreenscreenColourB(byte colour){
        GreenscreenColourB = colour;
    }

    public void SetGreenscreenColourA(byte colour){
        GreenscreenColourA = colour;
    }

    public void SetGreenscreenSensitivity(float sensitivity){
        GreenscreenSensitivity = sensitivity;
    }

    public void SetGreenscreenSmooth(float smooth){
        GreenscreenSmooth = smooth;
    }

    /// <summary>
    /// Same quote-to-space and trim steps as the other URL setters, and a null url throws in
    /// Replace.
    /// </summary>
    public void SetLogoUrl(string url)
    {
        url = url.Replace('"',' ');
        url = url.Trim();
        LogoUrl = url;
    }

    public void SetLogoPositionXOnTarget(float position){
        LogoPositionXOnTarget = position;
    }

    public void SetLogoPositionYOnTarget(float position){
        LogoPositionYOnTarget = position;
    }

    public void SetLogoPositionZOnTarget(float position){
        LogoPositionZOnTarget = position;
    }

    public void SetLogoPositionXOnScreen(float position){
        LogoPositionXOnScreen = position;
    }

    public void SetLogoPositionYOnScreen(float position){
        LogoPositionYOnScreen = position;
    }

    public void SetLogoPositionZOnScreen(float position){
        LogoPositionZOnScreen = position;
    }

    /// <summary>
    /// Button status and type are stored as text, and no check ties them to the URL or the action
    /// path.
    /// </summary>
    public void SetButton1Status(string text){ 
        Button1Status = text;
    }

    public void SetButton1Type(string type){ 
        Button1Type = type;
    }

    public void SetButton1ActionPath(string path){ 
        Button1ActionPath = path;
    }

    /// <summary>
    /// Cleans the URL the same way as SetVideoUrl. The Button2 and Button3 URL setters repeat the
    /// same steps.
    /// </summary>
    public void SetButton1Url(string url)
    {
        url = url.Replace('"',' ');
        url = url.Trim();
        Button1Url = url;
    }

    public void SetButton1Text(string text){ 
        Button1Text = text;
    }

    public void SetButton1TextColourR(byte colour){
        Button1TextColourR = colour;
    }

    public void SetButton1TextColourG(byte colour){
        Button1TextColourG = colour;
    }

    public void SetButton1TextColourB(byte colour){
        Button1TextColourB = colour;
    }

    public void SetButton1TextColourA(byte colour){
        Button1TextColourA = colour;
    }

    public void SetButton1ColourR(byte colour){
        Button1ColourR = colour;
    }

    public void SetButton1ColourG(byte colour){
        Button1ColourG = colour;
    }

    public void SetButton1ColourB(byte colour){
        Button1ColourB = colour;
    }

    public void SetButton1ColourA(byte colour){
        Button1ColourA = colour;
    }

    /// <summary>
    /// Buttons have no rotation or scale setters; only X, Y and Z position is held for each state.
    /// </summary>
    public void SetButton1PositionXOnTarget(float position){
        Button1PositionXOnTarget = position;
    }

    public void SetButton1PositionYOnTarget(float position){
        Button1PositionYOnTarget = position;
    }

    public void SetButton1PositionZOnTarget(float position){
        Button1PositionZOnTarget = position;
    }

    public void SetButton1PositionXOnScreen(float position){
        Button1PositionXOnScreen = position;
    }

    public void SetButton1PositionYOnScreen(float position){
        Button1PositionYOnScreen = position;
    }

    public void SetButton1PositionZOnScreen(float position){
        Button1PositionZOnScreen = position;
    }

    public void SetButton2Status(string text){ 
        Button2Status = text;
    }

    public void SetButton2Type(string type){ 
        Button2Type = type;
    }

    public void SetButton2ActionPath(string path){ 
        Button2ActionPath = path;
    }

    /// <summary>
    /// Same cleanup as SetButton1Url, applied to Button2Url.
    /// </summary>
    public void SetButton2Url(string url)
    {
        url = url.Replace('"',' ');
        url = url.Trim();
        Button2Url = url;
    }

    public void SetButton2Text(string text){ 
        Button2Text = text;
    }

    public void SetButton2TextColourR(byte colour){
        Button2TextColourR = colour;
    }

    public void SetButton2TextColourG(byte colour){
        Button2TextColourG = colour;
    }

    public void SetButton2TextColourB(byte colour){
        Button2TextColourB = colour;
    }

    public void SetButton2TextColourA(byte colour){
        Button2TextColourA = colour;
    }

    public void SetButton2ColourR(byte colour){
        Button2ColourR = colour;
    }

    public void SetButton2ColourG(byte colour){
        Button2ColourG = colour;
    }

    public void SetButton2ColourB(byte colour){
        Button2ColourB = colour;
    }

    public void SetButton2ColourA(byte colour){
        Button2ColourA = colour;
    }

    public void SetButton2PositionXOnTarget(float position){
        Button2PositionXOnTarget = position;
    }

    public void SetButton2PositionYOnTarget(float position){
        Button2PositionYOnTarget = position;
    }

    public void SetButton2PositionZOnTarget(float position){
        Button2PositionZOnTarget = position;
    }

    public void SetButton2PositionXOnScreen(float position){
        Button2PositionXOnScreen = position;
    }

    public void SetButton2PositionYOnScreen(float position){
        Button2PositionYOnScreen = position;
    }

    public void SetButton2PositionZOnScreen(float position){
        Button2PositionZOnScreen = position;
    }

    public void SetButton3Status(string text){ 
        Button3Status = text;
    }

    public void SetButton3Type(string type){ 
        Button3Type = type;
    }

    public void SetButton3ActionPath(string path){ 
        Button3ActionPath = path;
    }

    /// <summary>
    /// Same cleanup as SetButton1Url, applied to Button3Url.
    /// </summary>
    public void SetButton3Url(string url)
    {
        url = url.Replace('"',' ');
        url = url.Trim();
        Button3Url = url;
    }

    public void SetButton3Text(string text){ 
        Button3Text = text;
    }

    public void SetButton3TextColourR(byte colour){
        Button3TextColourR = colour;
    }

    public void SetButton3TextColourG(byte colour){
        Button3TextColourG = colour;
    }

    public void SetButton3TextColourB(byte colour){
        Button3TextColourB = colour;
    }

    public void SetButton3TextColourA(byte colour){
        Button3TextColourA = colour;
    }

    public void SetButton3ColourR(byte colour){
        Button3ColourR = colour;
    }

    public void SetButton3ColourG(byte colour){
        Button3ColourG = colour;
    }

    public void SetButton3ColourB(byte colour){
        Button3ColourB = colour;
    }

    public void SetButton3ColourA(byte colour){
        Button3ColourA = colour;
    }

    public void SetButton3PositionXOnTarget(float position){
        Button3PositionXOnTarget = position;
    }

    public void SetButton3PositionYOnTarget(float position){
        Button3PositionYOnTarget = position;
    }

    public void SetButton3PositionZOnTarget(float position){
        Button3PositionZOnTarget = position;
    }

    public void SetButton3PositionXOnScreen(float position){
        Button3PositionXOnScreen = position;
    }

    public void SetButton3PositionYOnScreen(float position){
        Button3PositionYOnScreen = position;
    }

    /// <summary>
    /// Like every other position setter, this assigns one axis only, and the X and Y on-screen
    /// values need their own calls.
    /// </summary>
    public void SetButton3PositionZOnScreen(float position){
        Button3PositionZOnScreen = position;
    }

}
