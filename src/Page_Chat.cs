/*
 * Runs a branching guard dialogue: each answer button calls one Say_ method, which reads step,
 * writes the guard's reply into message and then advances step, calls Failed or calls Win, after
 * which UpdateText copies message into QUESTION. Failed parks step at -1 and swaps the answer
 * buttons for RetryButton, and RETRY restores step 0 and the buttons. Only steps 0 to 5 have
 * replies, so any other step leaves the text as it is.
 */
using UnityEngine;

public class Page_Chat : MonoBehaviour
{
    public TextMesh QUESTION;
    public string message;

    public GameObject RetryButton;

    public GameObject[] Buttons = new GameObject[4];


    private string retry_message;

    /// <summary>
    /// Dialogue position: 0 to 5 are live questions, -1 follows Failed and 100 follows the insult
    /// answer at step 3. At -1 and 100 no branch in the Say_ methods matches, so an answer only
    /// rewrites the current message again.
    /// </summary>
    private int step;

    // Start is called before the first frame update
    void Start()
    {
        step = 0;
        // Captures the text already set on QUESTION as the opening line, so UpdateText shows it
        // unchanged until the first answer arrives.
        message = QUESTION.text;
    }


    void UpdateText()
    {
        QUESTION.text = message;
    }

    void Failed()
    {
        step = -1;

        foreach (GameObject g in Buttons)
        {
            g.SetActive(false);
        }

        RetryButton.SetActive(true);
    }

    /// <summary>
    /// The guard opens the firewalls of the page this chat stands on, as the action key does.
    /// </summary>
    void Win()
    {
        GetComponentInParent<FireWall_door>().UnlockFirewalls();
    }

    public void RETRY()
    {
        step = 0;
        // RETRY uses its own opening line rather than the one captured in Start, and step 0 sends
        // the next answer back through the first-question branches.
        message = "G- YOU AGAIN? \n     Do you know why you are here \n     now?";
        UpdateText();

        foreach (GameObject g in Buttons)
        {
            g.SetActive(true);
        }

        RetryButton.SetActive(false);
    }

    /// <summary>
    /// One winning route is YES (0 to 1), DUNNO (1 to 2), FUCKYOU (2 to 3), NO (3 to 5), YES (Win);
    /// another is NO, NO, YES, DUNNO, YES, passing steps 0, 2, 3, 4, 5.
    /// </summary>
    public void Say_YES()
    {
        if (step == 0)
        {
            message = "G- Good! But i think you are not \n      very sure of your answer. \n     Are you?";
            step = 1;
        }
        else if (step == 1)
        {
            message = "G- You are a LIAR! \n     I do not like you! \n     GOOD BYE!";
            Failed();
        }
        else if (step == 2)
        {
            // Step 2 is reached by NO at step 0 or by DUNNO at step 1.
            message = "G- Yeah, like I thought \n     your are a NOOOB! and I\n     don't talk with NOOOBS!";
            Failed();
        }
        else if (step == 3)
        {
            message = "G - YOU THINK?! Then solve \n     this SIMPLE operation:\n     2 + 7 = ...?";
            step = 4;
        }
        else if (step == 4)
        {
            message = "G - NaN! WROOONG! \n     NO NO NOOOOOB!\n     Answer was 9 BTW!";
            Failed();
        }
        else if (step == 5)
        {
            message = "G - I LOVE YOU TOO! \n     Let me help you by unlocking\n    the firewall for ya, cutie! ";
            // Win leaves step at 5, so a later answer still takes a step 5 branch: YES calls Win
            // again and each other answer calls Failed.
            Win();
        }

        // Runs after every branch, including the ones that call Failed, so the guard's last reply
        // stays on screen beside RetryButton.
        UpdateText();
    }

    public void Say_NO()
    {
        if (step == 0)
        {
            message = "G- I can see that... \n     You doesn't look like to be \n     very smart. R U a noob?";
            step = 2;
        }
        else if (step == 1)
        {
            message = "G- NO to what? arey you not\n     unsure or are you? \n     YOU CONFUSE ME!!!";
            Failed();
        }
        else if (step == 2)
        {
            message = "G - WHAT?! You dare to \n     Contest me??? You think\n     you are better than me?";
            step = 3;
        }
        else if (step == 3)
        {
            message = "G - CORRECT! In COD3 in \n     particular, you suck! \n     I like you, U like me? ";
            step = 5;
        }
        else if (step == 4)
        {
            message = "G - NaN! WROOONG! \n     NO NO NOOOOOB!\n     Answer was 9 BTW!";
            Failed();
        }
        else if (step == 5)
        {
            message = "G - ...you broke my heart!\n     Take this RETRY button \n     in your face! BEGONE!";
            Failed();
        }

        UpdateText();
    }

    public void Say_DUNNO()
    {
        if (step == 0)
        {
            message = "G- You don't know? \n     Unknown file spotted! \n     Calling CCleaner!";
            Failed();
        }
        else if (step == 1)
        {
            message = "G - Exactly! YOU do not know.\n     But I do! because \n     you are a noob!";
            step = 2;
        }
        else if (step == 2)
        {
            message = "G - Tzz, your indecision\n     is very annoying... \n     BOOOORING!";
            Failed();
        }
        else if (step == 3)
        {
            message = "G - You know nothing Jhon\n     F***ing Snow! Learn how \n     to take decisions!";
            Failed();
        }
        else if (step == 4)
        {
            message = "G - HAHAHA, this is the proof!\n     You poor little thing.\n     I like you, U like me?";
            step = 5;
        }
        else if (step == 5)
        {
            message = "G - OOOH COME ON! \n     YOU BLEW IT! We could \n     have a life together! ";
            Failed();
        }

        UpdateText();
    }

    public void Say_FUCKYOU()
    {
        if (step == 0)
        {
            message = "G- That attitude won't \n     allow you to progress \n     with any relationship!";
            Failed();
        }
        else if (step == 1)
        {
            message = "G - Insulting is your favourite \n     sport Mr.Sissypants? \n     OWNED!";
            Failed();
        }
        else if (step == 2)
        {
            message = "G - Well, I guess i deserve \n     that, but you think you \n     are better then me then?";
            step = 3;
        }
        else if (step == 3)
        {
            message = "G - See you in COD3 then.\n     I'll be the owner of the\n     bullet in your cranium!";
            // Step 100 matches no branch and Failed is not called here, so the answer buttons stay
            // active but no later answer changes the text.
            step = 100;
        }
        else if (step == 4)
        {
            message = "G - Perfect example of RAGE \n     QUIT. NOOB! \n     Answer was 9 btw...";
            Failed();
        }
        else if (step == 5)
        {
            message = "G - Mmmm there must be \n     something worng in the \n     code... just RETRY";
            Failed();
        }

        UpdateText();
    }

}
