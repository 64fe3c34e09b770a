/*
 * Runs a ten-question quiz on Unity UI: registration, instructions, answer recording and one
 * upload of the results to a web form. Each answer, the score, the progress count and the
 * timestamps go into PlayerPrefs as soon as they happen. On launch, Start reads those keys to pick
 * a panel, and FindPreviousResults rebuilds the answered-question UI after a restart. Answer
 * buttons call OnClicked, which picks per-question key names, lets StoreData save and lock the
 * answer, then marks the question done. When stored progress reaches 10 and SubmitState is
 * "Empty", CheckIfQuizComplete records the duration and Send reads everything back from
 * PlayerPrefs and posts it through the Post coroutine.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Send starts the upload as a coroutine on this component, so it must sit on an active GameObject.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Shows registration feedback; the messages use Unity rich-text color tags.
    /// </summary>
    public Text InfoMessage;

	/// <summary>
	/// Sprite put on a question's image once that question has an answer stored.
	/// </summary>
	public Sprite QuizTick;

    public InputField NameInput;
    public InputField EmailInput;

    public GameObject PanelBackground;

    public GameObject RegisterPanel;
    public GameObject HowToPanel;
    public GameObject CompletePanel;
    public GameObject QuizProgressPanel;
    public GameObject QuizHomeButton;
    public GameObject ARCamera;

    /// <summary>
    /// Scratch references reassigned by each CheckQ method; they carry nothing from one call to the
    /// next.
    /// </summary>
    GameObject ButtonSelected;
    GameObject QuizText;
    GameObject QuizPanel;
    GameObject QuizPanelImage;
    Image QuizImageHolder;

    Button ButtonPressed;

    string strButtonPressedName;
    string strName;
    string strEmailAddress;
    string strStart;
    string strEnd;
    string strCompareTime;

    /// <summary>
    /// dateStart comes from StartQuiz or, after a restart, from the stored strStart; FinishQuiz
    /// subtracts it from dateEnd.
    /// </summary>
    DateTime dateStart;
    DateTime dateEnd;

    /// <summary>
    /// Mirrors the "intQuizScore" PlayerPrefs key, which StoreData rewrites after every answer.
    /// </summary>
    int intQuizScore;
    /// <summary>
    /// Count of stored answers, saved under the key "QuizProgress" rather than under this field's
    /// name.
    /// </summary>
    int intQuizProgress;
    /// <summary>
    /// These hold PlayerPrefs key names, not values: a Q3 button makes OnClicked set AnswerResult
    /// to "strQ3AnswerResult", and StoreData then writes the result under that key.
    /// </summary>
    string AnswerSubmitted;
    string AnswerResult;
    string TimeSubmitted;

    string strAnswerSubmitted;
    string strAnswerResult;
    string strTimeSubmitted;

    /// <summary>
    /// Per-question copies of the stored values, filled by Send from PlayerPrefs just before the
    /// upload.
    /// </summary>
    string strQ1AnswerSubmitted;
    string strQ1AnswerResult;
    string strQ1TimeSubmitted;
    string strQ2AnswerSubmitted;
    string strQ2AnswerResult;
    string strQ2TimeSubmitted;
    string strQ3AnswerSubmitted;
    string strQ3AnswerResult;
    string strQ3TimeSubmitted;
    string strQ4AnswerSubmitted;
    string strQ4AnswerResult;
    string strQ4TimeSubmitted;
    string strQ5AnswerSubmitted;
    string strQ5AnswerResult;
    string strQ5TimeSubmitted;
    string strQ6AnswerSubmitted;
    string strQ6AnswerResult;
    string strQ6TimeSubmitted;
    string strQ7AnswerSubmitted;
    string strQ7AnswerResult;
    string strQ7TimeSubmitted;
    string strQ8AnswerSubmitted;
    string strQ8AnswerResult;
    string strQ8TimeSubmitted;
    string strQ9AnswerSubmitted;
    string strQ9AnswerResult;
    string strQ9TimeSubmitted;
    string strQ10AnswerSubmitted;
    string strQ10AnswerResult;
    string strQ10TimeSubmitted;

    /// <summary>
    /// Serialized, so a value set in the Inspector replaces this initializer; Post sends the form
    /// to this address.
    /// </summary>
    [SerializeField] private string BASE_URL = "https://docs.google.com/forms/d/e/YOUR_FORM_ID/formResponse";

    void Start()
    {
        // The defaults "Empty" and "Start" stand for keys never written: no registration stored
        // yet, or a registered player who has not started the quiz.
        if (PlayerPrefs.GetString("strName", "Empty") == "Empty" && PlayerPrefs.GetString("strEmailAddress", "Empty") == "Empty")
        {
            PanelBackground.SetActive(true);
            RegisterPanel.SetActive(false);
            HowToPanel.SetActive(false);
            RegisterPanel.SetActive(true);
            QuizProgressPanel.SetActive(false);
            QuizHomeButton.SetActive(false);
        }
        else if (PlayerPrefs.GetString("strName", "Empty") != "Empty" && PlayerPrefs.GetString("strEmailAddress", "Empty") != "Empty" && PlayerPrefs.GetString("strStart", "Start") == "Start")
        {
            // Registered but not started; StartQuiz is what writes strStart and moves later
            // launches out of this branch.
            PanelBackground.SetActive(true);
            RegisterPanel.SetActive(false);
            HowToPanel.SetActive(true);
            QuizProgressPanel.SetActive(false);
            QuizHomeButton.SetActive(false);
        }
        else if (PlayerPrefs.GetString("strName", "Empty") != "Empty" && PlayerPrefs.GetString("strEmailAddress", "Empty") != "Empty" && PlayerPrefs.GetString("strStart", "Start") != "Start")
        {
            // The quiz goes on from the score, progress and start time that StoreData and StartQuiz saved.
            intQuizScore = PlayerPrefs.GetInt("intQuizScore");
            intQuizProgress = PlayerPrefs.GetInt("QuizProgress");
            // The format must match the one StartQuiz writes, or ParseExact throws; the null
            // provider means the current culture is used.
            dateStart = DateTime.ParseExact(PlayerPrefs.GetString("strStart"), "dd-MM-yyyy HH:mm:ss", null);
            // Runs after score and progress are loaded, because its completion check can send the
            // results.
            FindPreviousResults();
            // Resuming skips the overlay and goes straight to the quiz progress view.
            PanelBackground.SetActive(false);
            QuizProgressPanel.SetActive(true);
            QuizHomeButton.SetActive(true);
            RegisterPanel.SetActive(false);
            HowToPanel.SetActive(false);
            RegisterPanel.SetActive(false);
        }
    }

    public void SubmitDetails()
    {
        if (EmailInput.text.Contains("@") && EmailInput.text.Contains("."))
        {
            if (NameInput.text == string.Empty)
            {
                InfoMessage.text = "<color=#ff0000ff>Name is missing!</color>";
            }

            else
            {
                InfoMessage.text = "<color=#008000ff>Success! Loading...</color>";
                RegisterSuccess();
            }
        }

        else
        {
            // The three checks below run in order and each match overwrites the message, so the
            // last one that fits wins: email "abc" with an empty name shows the second text, and
            // both fields empty show the third.
            if (!EmailInput.text.Contains("@") || !EmailInput.text.Contains("."))
            {
                if (EmailInput.text != null)
                {
                    InfoMessage.text = "<color=#ff0000ff>Valid Email is missing!</color>";
                }

                if (EmailInput.text != null && NameInput.text == string.Empty)
                {
                    InfoMessage.text = "<color=#ff0000ff>Name is Missing! Valid Email is missing!</color>";
                }

                if (EmailInput.text == string.Empty && NameInput.text == string.Empty)
                {
                    InfoMessage.text = "<color=#ff0000ff>Name is Missing! Email is missing!</color>";
                }
            }
        }
    }

    /// <summary>
    /// Writes the start time as text, e.g. "05-03-2024 14:07:09", so Start takes the resume branch
    /// on every later launch. dateStart is also set here so FinishQuiz works in this session
    /// without parsing.
    /// </summary>
    public void StartQuiz()
    {
        strStart = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
        dateStart = DateTime.Now;
        Debug.Log(strStart);

        PlayerPrefs.SetString("strStart", strStart);
        HowToPanel.SetActive(false);
        PanelBackground.SetActive(false);
        QuizProgressPanel.SetActive(true);
        QuizHomeButton.SetActive(true);
    }

    /// <summary>
    /// Must run before Send, which reads strEnd and strCompareTime back from PlayerPrefs.
    /// </summary>
    public void FinishQuiz()
    {
        strEnd = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
        dateEnd = DateTime.Now;
        Debug.Log(strEnd);

        PlayerPrefs.SetString("strEnd", strEnd);

        TimeSpan hoursdifference = dateEnd.Subtract(dateStart);

        // Casting TotalHours folds whole days into the hour count: 1 day 2 h 5 min 3 s gives "26
        // Hours, 5 Minutes, 3 Seconds.".
        strCompareTime = String.Format("{0} Hours, {1} Minutes, {2} Seconds.", (int)hoursdifference.TotalHours, hoursdifference.Minutes, hoursdifference.Seconds);

        PlayerPrefs.SetString("strCompareTime", strCompareTime);

    }

    /// <summary>
    /// The button needs a Text on itself or a child, since the log line and StoreData read it. Only
    /// the names Q1 to Q10 do anything, and every answer button of one question shares that name.
    /// </summary>
    public void OnClicked(Button button)
    {
        Debug.Log("Button Clicked  = " + button.name + " : Button Text = " + button.transform.GetComponentInChildren<Text>().text);

        // GetComponentInChildren checks the button's own GameObject first, so this is normally the
        // clicked button itself.
        ButtonPressed = button.transform.GetComponentInChildren<Button>();
        strButtonPressedName = button.name;

        if (ButtonPressed.name == "Q1")
        {
            AnswerResult = "strQ1AnswerResult";
            AnswerSubmitted = "strQ1AnswerSubmitted";
            TimeSubmitted = "strQ1TimeSubmitted";

            // StoreData has to come before CheckQ1, because the check only acts once the
            // question's time key has been written.
            StoreData();
            CheckQ1();
        }

        else if (ButtonPressed.name == "Q2")
        {
            AnswerResult = "strQ2AnswerResult";
            AnswerSubmitted = "strQ2AnswerSubmitted";
            TimeSubmitted = "strQ2TimeSubmitted";

            StoreData();
            CheckQ2();
        }

        else if (ButtonPressed.name == "Q3")
        {
            AnswerResult = "strQ3AnswerResult";
            AnswerSubmitted = "strQ3AnswerSubmitted";
            TimeSubmitted = "strQ3TimeSubmitted";

            StoreData();
            CheckQ3();
        }

        else if (ButtonPressed.name == "Q4")
        {
            AnswerResult = "strQ4AnswerResult";
            AnswerSubmitted = "strQ4AnswerSubmitted";
            TimeSubmitted = "strQ4TimeSubmitted";

            StoreData();
            CheckQ4();
        }

        else if (ButtonPressed.name == "Q5")
        {
            AnswerResult = "strQ5AnswerResult";
            AnswerSubmitted = "strQ5AnswerSubmitted";
            TimeSubmitted = "strQ5TimeSubmitted";

            StoreData();
            CheckQ5();
        }

        else if (ButtonPressed.name == "Q6")
        {
            AnswerResult = "strQ6AnswerResult";
            AnswerSubmitted = "strQ6AnswerSubmitted";
            TimeSubmitted = "strQ6TimeSubmitted";

            StoreData();
            CheckQ6();
        }

        else if (ButtonPressed.name == "Q7")
        {
            AnswerResult = "strQ7AnswerResult";
            AnswerSubmitted = "strQ7AnswerSubmitted";
            TimeSubmitted = "strQ7TimeSubmitted";

            StoreData();
            CheckQ7();
        }

        else if (ButtonPressed.name == "Q8")
        {
            AnswerResult = "strQ8AnswerResult";
            AnswerSubmitted = "strQ8AnswerSubmitted";
            TimeSubmitted = "strQ8TimeSubmitted";

            StoreData();
            CheckQ8();
        }

        else if (ButtonPressed.name == "Q9")
        {
            AnswerResult = "strQ9AnswerResult";
            AnswerSubmitted = "strQ9AnswerSubmitted";
            TimeSubmitted = "strQ9TimeSubmitted";

            StoreData();
            CheckQ9();
        }

        else if (ButtonPressed.name == "Q10")
        {
            AnswerResult = "strQ10AnswerResult";
            AnswerSubmitted = "strQ10AnswerSubmitted";
            TimeSubmitted = "strQ10TimeSubmitted";

            StoreData();
            CheckQ10();
        }
    }

    /// <summary>
    /// Marks question 1 as answered when its submission time is stored: it locks every button named
    /// Q1, turns the panel tagged Question1Panel green, shows QuizTick and replaces the text.
    /// CheckQ2 to CheckQ10 do the same with their own number. FindWithTag and FindObjectsOfType
    /// only see active objects, so the tagged panel, image and text must be active or the calls on
    /// them fail.
    /// </summary>
    void CheckQ1()
    {
        if (PlayerPrefs.GetString("strQ1TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q1")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question1Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question1Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q1");
            QuizText.GetComponentInChildren<Text>().text = "Question 1 Submitted!";
        }
    }

    void CheckQ2()
    {
        if (PlayerPrefs.GetString("strQ2TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q2")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question2Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question2Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q2");
            QuizText.GetComponentInChildren<Text>().text = "Question 2 Submitted!";
        }
    }

    void CheckQ3()
    {
        if (PlayerPrefs.GetString("strQ3TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q3")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question3Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question3Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q3");
            QuizText.GetComponentInChildren<Text>().text = "Question 3 Submitted!";
        }
    }

    void CheckQ4()
    {
        if (PlayerPrefs.GetString("strQ4TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q4")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question4Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question4Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q4");
            QuizText.GetComponentInChildren<Text>().text = "Question 4 Submitted!";
        }
    }

    void CheckQ5()
    {
        if (PlayerPrefs.GetString("strQ5TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q5")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question5Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question5Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q5");
            QuizText.GetComponentInChildren<Text>().text = "Question 5 Submitted!";
        }
    }

    void CheckQ6()
    {
        if (PlayerPrefs.GetString("strQ6TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q6")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question6Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question6Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q6");
            QuizText.GetComponentInChildren<Text>().text = "Question 6 Submitted!";
        }
    }

    void CheckQ7()
    {
        if (PlayerPrefs.GetString("strQ7TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q7")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question7Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question7Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q7");
            QuizText.GetComponentInChildren<Text>().text = "Question 7 Submitted!";
        }
    }

    void CheckQ8()
    {
        if (PlayerPrefs.GetString("strQ8TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q8")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question8Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question8Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q8");
            QuizText.GetComponentInChildren<Text>().text = "Question 8 Submitted!";
        }
    }

    void CheckQ9()
    {
        if (PlayerPrefs.GetString("strQ9TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q9")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question9Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question9Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q9");
            QuizText.GetComponentInChildren<Text>().text = "Question 9 Submitted!";
        }
    }

    void CheckQ10()
    {
        if (PlayerPrefs.GetString("strQ10TimeSubmitted", "Empty") != "Empty")
        {
            Button[] allButtons = FindObjectsOfType<Button>();

            foreach (Button selectable in allButtons)
            {
                if (selectable.name == "Q10")
                {
                    selectable.interactable = false;
                }
            }

            QuizPanel = GameObject.FindWithTag("Question10Panel");
            QuizPanel.GetComponent<Image>().color = new Color32(81, 178, 56, 255);

            QuizPanelImage = GameObject.FindWithTag("Question10Image");
            QuizImageHolder = QuizPanelImage.GetComponent<Image>();
            QuizImageHolder.sprite = QuizTick;

            QuizText = GameObject.FindWithTag("Q10");
            QuizText.GetComponentInChildren<Text>().text = "Question 10 Submitted!";
        }
    }

    /// <summary>
    /// Used on resume to rebuild the UI from stored keys. The final completion check also sends the
    /// results again if an earlier upload left SubmitState at "Empty".
    /// </summary>
    void FindPreviousResults()
    {
        CheckQ1();
        CheckQ2();
        CheckQ3();
        CheckQ4();
        CheckQ5();
        CheckQ6();
        CheckQ7();
        CheckQ8();
        CheckQ9();
        CheckQ10();
        CheckIfQuizComplete();
    }

    /// <summary>
    /// Relies on OnClicked having set ButtonPressed and the three key names first.
    /// </summary>
    void StoreData()
    {
        // The button's tag decides the result. A tag other than these two writes no result and
        // leaves the score alone, but progress still counts up below.
        if (ButtonPressed.tag == "INCORRECT")
        {
            strAnswerResult = "INCORRECT";
            PlayerPrefs.SetInt("intQuizScore", intQuizScore);
            PlayerPrefs.SetString(AnswerResult, strAnswerResult);
        }

        else if (ButtonPressed.tag == "CORRECT")
        {
            // For example, a stored score of 3 becomes 4 and is saved at once.
            intQuizScore = intQuizScore + 1;
            strAnswerResult = "CORRECT";
            PlayerPrefs.SetInt("intQuizScore", intQuizScore);
            PlayerPrefs.SetString(AnswerResult, strAnswerResult);
        }

        intQuizProgress = intQuizProgress + 1;
        PlayerPrefs.SetInt("QuizProgress", intQuizProgress);

        // The saved answer is the button's visible label, read from its Text.
        strAnswerSubmitted = ButtonPressed.transform.GetComponentInChildren<Text>().text;
        strTimeSubmitted = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss");
        PlayerPrefs.SetString(AnswerSubmitted, strAnswerSubmitted);
        PlayerPrefs.SetString(TimeSubmitted, strTimeSubmitted);

        // Locks every button that shares the pressed one's name, which means all answers to this
        // question.
        Button[] allButtons = FindObjectsOfType<Button>();

        foreach (Button selectable in allButtons)
        {
            if (selectable.name == ButtonPressed.name)
            {
                selectable.interactable = false;
            }
        }

        CheckIfQuizComplete();
    }

    void CheckIfQuizComplete()
    {
        // When QuizProgress is missing, the in-memory count is used as the default. Sending
        // happens only at exactly 10 and while SubmitState is "Empty", which RegisterSuccess sets
        // and a failed Post restores.
        if (PlayerPrefs.GetInt("QuizProgress", intQuizProgress) == 10 && PlayerPrefs.GetString("SubmitState", "Empty") == "Empty")
        {
            PanelBackground.SetActive(true);
            CompletePanel.SetActive(true);
            // FinishQuiz runs first so Send finds the end time and duration already stored.
            FinishQuiz();
            Send(); 
            Debug.Log("Current score is:" + PlayerPrefs.GetInt("intQuizScore"));
        }
    }

    public void SubmitAnswer()
    {
        GameObject ButtonSelected = EventSystem.current.currentSelectedGameObject;
        strQ1AnswerSubmitted = ButtonSelected.ToString();
        Debug.Log("Answer submitted" + strQ1AnswerSubmitted + "result: ");
    }

    /// <summary>
    /// Coroutine started by Send. Each argument goes into its own form field, and the score is
    /// added through the integer overload.
    /// </summary>
    IEnumerator Post(string strname, string stremailaddress, string strstart, string strend, string strcomparetime, 
                    int intquizscore, string strq1timesubmitted, string strq1answersubmitted, string strq1answerresult,
                    string strq2timesubmitted, string strq2answersubmitted, string strq2answerresult,
                    string strq3timesubmitted, string strq3answersubmitted, string strq3answerresult,
                    string strq4timesubmitted, string strq4answersubmitted, string strq4answerresult,
                    string strq5timesubmitted, string strq5answersubmitted, string strq5answerresult,
                    string strq6timesubmitted, string strq6answersubmitted, string strq6answerresult,
                    string strq7timesubmitted, string strq7answersubmitted, string strq7answerresult,
                    string strq8timesubmitted, string strq8answersubmitted, string strq8answerresult, 
                    string strq9timesubmitted, string strq9answersubmitted, string strq9answerresult,
                    string strq10timesubmitted, string strq10answersubmitted, string strq10answerresult)
    {
        WWWForm form = new WWWForm();
        form.AddField("entry.848780425", strname);
        form.AddField("entry.856781643", stremailaddress);
        form.AddField("entry.270526414", strstart);
        form.AddField("entry.895708270", strend);
        form.AddField("entry.994784816", strcomparetime);
        form.AddField("entry.1923912930", intquizscore);

        form.AddField("entry.1508886639", strq1timesubmitted);
        form.AddField("entry.1105635060", strq1answersubmitted);
        form.AddField("entry.1850804480", strq1answerresult);
        form.AddField("entry.1735432430", strq2timesubmitted);
        form.AddField("entry.881386190", strq2answersubmitted);
        form.AddField("entry.1363138787", strq2answerresult);
        form.AddField("entry.1694930216", strq3timesubmitted);
        form.AddField("entry.449869381", strq3answersubmitted);
        form.AddField("entry.1600918609", strq3answerresult);
        form.AddField("entry.390931562", strq4timesubmitted);
        form.AddField("entry.1428100520", strq4answersubmitted);
        form.AddField("entry.1174587737", strq4answerresult);
        form.AddField("entry.550192048", strq5timesubmitted);
        form.AddField("entry.154994063", strq5answersubmitted);
        form.AddField("entry.941814854", strq5answerresult);
        form.AddField("entry.2138614913", strq6timesubmitted);
        form.AddField("entry.749801110", strq6answersubmitted);
        form.AddField("entry.819601574", strq6answerresult);
        form.AddField("entry.1113099055", strq7timesubmitted);
        form.AddField("entry.1573414709", strq7answersubmitted);
        form.AddField("entry.864888425", strq7answerresult);
        form.AddField("entry.129646020", strq8timesubmitted);
        form.AddField("entry.2031576608", strq8answersubmitted);
        form.AddField("entry.956543837", strq8answerresult);
        form.AddField("entry.617797831", strq9timesubmitted);
        form.AddField("entry.1938183636", strq9answersubmitted);
        form.AddField("entry.1447229538", strq9answerresult);
        form.AddField("entry.485077650", strq10timesubmitted);
        form.AddField("entry.1271642434", strq10answersubmitted);
        form.AddField("entry.2123217384", strq10answerresult);

        // form.data is the URL-encoded body; passing it makes WWW send a POST to BASE_URL.
        byte[] rawData = form.data;
        WWW www = new WWW(BASE_URL, rawData);

        // SubmitState becomes "Success" once the request has been created, so nothing posts again
        // while it is under way. A failed upload sets it back to "Empty", and the next launch sends
        // the results again through FindPreviousResults.
        PlayerPrefs.SetString("SubmitState", "Success");

        // Suspends the coroutine until the request finishes or fails.
        yield return www;

        // On success SubmitState stays "Success", so CheckIfQuizComplete will not post again.
        if (www.error != null)
        {
            Debug.Log(www.error);
            PlayerPrefs.SetString("SubmitState", "Empty");
        }
    }

    /// <summary>
    /// Reads every value back from PlayerPrefs instead of using the fields. A resumed session,
    /// whose per-question fields were never filled, still sends the stored data. Missing keys come
    /// back as empty strings or 0.
    /// </summary>
    void Send()
    {
        strName = PlayerPrefs.GetString("strName");
        strEmailAddress = PlayerPrefs.GetString("strEmailAddress");
        strStart = PlayerPrefs.GetString("strStart");
        strEnd = PlayerPrefs.GetString("strEnd");
        strCompareTime = PlayerPrefs.GetString("strCompareTime");
        intQuizScore = PlayerPrefs.GetInt("intQuizScore");

        strQ1TimeSubmitted = PlayerPrefs.GetString("strQ1TimeSubmitted");
        strQ1AnswerSubmitted = PlayerPrefs.GetString("strQ1AnswerSubmitted");
        strQ1AnswerResult = PlayerPrefs.GetString("strQ1AnswerResult");

        strQ2TimeSubmitted = PlayerPrefs.GetString("strQ2TimeSubmitted");
        strQ2AnswerSubmitted = PlayerPrefs.GetString("strQ2AnswerSubmitted");
        strQ2AnswerResult = PlayerPrefs.GetString("strQ2AnswerResult");

        strQ3TimeSubmitted = PlayerPrefs.GetString("strQ3TimeSubmitted");
        strQ3AnswerSubmitted = PlayerPrefs.GetString("strQ3AnswerSubmitted");
        strQ3AnswerResult = PlayerPrefs.GetString("strQ3AnswerResult");

        strQ4TimeSubmitted = PlayerPrefs.GetString("strQ4TimeSubmitted");
        strQ4AnswerSubmitted = PlayerPrefs.GetString("strQ4AnswerSubmitted");
        strQ4AnswerResult = PlayerPrefs.GetString("strQ4AnswerResult");

        strQ5TimeSubmitted = PlayerPrefs.GetString("strQ5TimeSubmitted");
        strQ5AnswerSubmitted = PlayerPrefs.GetString("strQ5AnswerSubmitted");
        strQ5AnswerResult = PlayerPrefs.GetString("strQ5AnswerResult");

        strQ6TimeSubmitted = PlayerPrefs.GetString("strQ6TimeSubmitted");
        strQ6AnswerSubmitted = PlayerPrefs.GetString("strQ6AnswerSubmitted");
        strQ6AnswerResult = PlayerPrefs.GetString("strQ6AnswerResult");

        strQ7TimeSubmitted = PlayerPrefs.GetString("strQ7TimeSubmitted");
        strQ7AnswerSubmitted = PlayerPrefs.GetString("strQ7AnswerSubmitted");
        strQ7AnswerResult = PlayerPrefs.GetString("strQ7AnswerResult");

        strQ8TimeSubmitted = PlayerPrefs.GetString("strQ8TimeSubmitted");
        strQ8AnswerSubmitted = PlayerPrefs.GetString("strQ8AnswerSubmitted");
        strQ8AnswerResult = PlayerPrefs.GetString("strQ8AnswerResult");

        strQ9TimeSubmitted = PlayerPrefs.GetString("strQ9TimeSubmitted");
        strQ9AnswerSubmitted = PlayerPrefs.GetString("strQ9AnswerSubmitted");
        strQ9AnswerResult = PlayerPrefs.GetString("strQ9AnswerResult");

        strQ10TimeSubmitted = PlayerPrefs.GetString("strQ10TimeSubmitted");
        strQ10AnswerSubmitted = PlayerPrefs.GetString("strQ10AnswerSubmitted");
        strQ10AnswerResult = PlayerPrefs.GetString("strQ10AnswerResult");

        StartCoroutine(Post(strName, strEmailAddress, strStart, strEnd, strCompareTime, intQuizScore, 
                                              strQ1TimeSubmitted, strQ1AnswerSubmitted, strQ1AnswerResult,
                                              strQ2TimeSubmitted, strQ2AnswerSubmitted, strQ2AnswerResult,
                                              strQ3TimeSubmitted, strQ3AnswerSubmitted, strQ3AnswerResult,
                                              strQ4TimeSubmitted, strQ4AnswerSubmitted, strQ4AnswerResult,
                                              strQ5TimeSubmitted, strQ5AnswerSubmitted, strQ5AnswerResult,
                                              strQ6TimeSubmitted, strQ6AnswerSubmitted, strQ6AnswerResult,
                                              strQ7TimeSubmitted, strQ7AnswerSubmitted, strQ7AnswerResult,
                                              strQ8TimeSubmitted, strQ8AnswerSubmitted, strQ8AnswerResult,
                                              strQ9TimeSubmitted, strQ9AnswerSubmitted, strQ9AnswerResult,
                                              strQ10TimeSubmitted, strQ10AnswerSubmitted, strQ10AnswerResult));
    } 

    /// <summary>
    /// Only hides the completion overlay; the quiz progress panel and home button keep their state.
    /// </summary>
    public void ReturnToAR()
    {
        CompletePanel.SetActive(false);
        PanelBackground.SetActive(false);
    }

    /// <summary>
    /// Called by SubmitDetails after validation. Setting SubmitState to "Empty" allows the single
    /// upload that CheckIfQuizComplete triggers later, and the how-to panel then waits for
    /// StartQuiz.
    /// </summary>
    void RegisterSuccess()
    {
        strName = NameInput.text;
        strEmailAddress = EmailInput.text;
        PlayerPrefs.SetString("strName", strName);
        PlayerPrefs.SetString("strEmailAddress", strEmailAddress);
        PlayerPrefs.SetString("SubmitState", "Empty");
        RegisterPanel.SetActive(false);
        HowToPanel.SetActive(true);

        
    }



}
