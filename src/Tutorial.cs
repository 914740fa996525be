/*
 * Steps the player through the game in one coroutine. StartTutorial types each hint through
 * TypeLine, then either waits a fixed number of seconds or polls a public flag once per frame
 * until it turns true. The flags under the Check Player Input header are only read here, except
 * pressedE, which is cleared before its prompt; setting them is what moves the tutorial on.
 * TypeLine plays a click per letter through AudioManager, and lineCount lets a newly started line
 * stop one that is still typing.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour
{
    public TextMeshProUGUI talkingText;
    [Header("Check Player Input")]
    public bool moved;
    public bool pressedE;
    public bool firstSoil;
    public bool firstPlant;
    public bool waterPlant;
    public bool harvestedPlant;
    public bool clickbuilding;
    /// <summary>
    /// Counts started lines; each TypeLine keeps its own number and quits once the count moves past
    /// it.
    /// </summary>
    private int lineCount;


    private void Start()
    {
        StartCoroutine(StartTutorial());
    }

    /// <summary>
    /// Plays the click sound on every letter, so longer lines make more clicks. A newer line stops
    /// this one.
    /// </summary>
    IEnumerator TypeLine(string line)
    {
        // Example: line A takes number 1. When line B starts, lineCount becomes 2, so A's next
        // check sees 1 != 2 and stops. B clears the text first and is then the only one writing to
        // talkingText.
        int thisLine = ++lineCount;
        talkingText.text = "";
        foreach (char letter in line)
        {
            if (thisLine != lineCount) yield break;
            talkingText.text += letter;
            AudioManager.instance.PlaySound(AudioManager.instance.clickSound);
            // Each character takes at least 0.025 s, so an 80-character line needs about 2 s. The
            // longest hints, around 200 characters, need about 5 s, which fits inside the 10 s and
            // 12 s waits that follow them.
            yield return new WaitForSeconds(0.025f);
        }
    }
    /// <summary>
    /// Lines are started without waiting for typing to finish; each fixed wait has to outlast the
    /// typing or a new line cuts the old one off mid-line.
    /// </summary>
    IEnumerator StartTutorial()
    {
        StartCoroutine(TypeLine($"Welcome to the world of Unstarved! It’s time to turn this dirt into a fortune."));
        // The wait starts as soon as the line begins typing, so these 10 s include the typing
        // time.
        yield return new WaitForSeconds(10f);

        //move
        StartCoroutine(TypeLine($"To move around the field, press W, A, S, D."));
        // Polls once per frame, so the move prompt stays up until moved is true, however long that
        // takes.
        while (!moved)
        {
            yield return null;
        }

        //look at the toolbar
        StartCoroutine(TypeLine($"Look at the top of your screen, that's your Seed Bag. You'll need those to start your journey"));
        yield return new WaitForSeconds(8f);
        StartCoroutine(TypeLine($"On the left side, you'll see your Food Storage. This tracks every crop you've successfully harvested."));
        yield return new WaitForSeconds(8f);
        StartCoroutine(TypeLine($"To your right is your Player Toolbar. Select tools, seeds, or buildings here, then click a tile to use them."));
        yield return new WaitForSeconds(8f);
        StartCoroutine(TypeLine($"Remember though, every action costs energy. Certain actions cost certain amounts of energy. The energybar refills every morning, so balance your work carefully!"));
        yield return new WaitForSeconds(10f);

        //Tools
        StartCoroutine(TypeLine($"Why dont you test it out? Go to Tools, select your Hoe, and tile your Soil"));
        while (!firstSoil)
        {
            yield return null;
        }

        //shop
        yield return new WaitForSeconds(3f);
        // Cleared just before the prompt, so an E press earlier in the tutorial does not skip this
        // step.
        pressedE = false;
        StartCoroutine(TypeLine($"Great!, now the important part, press E and meet the shopkeeper"));
        while (!pressedE)
        {
            yield return null;
        }
        yield return new WaitForSeconds(3f);
        StartCoroutine(TypeLine($"Here you can see the Items you can Buy, Sell and Upgrade"));
        yield return new WaitForSeconds(5f);
        StartCoroutine(TypeLine($"You need to buy seeds, sell your harvested crops and upgrade to use less energy"));
        yield return new WaitForSeconds(5f);
        StartCoroutine(TypeLine($"For now, we need to buy a seed. Buy one wheat seed, and plant it on your freshly tiled soil"));
        while (!firstPlant)
        {
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        StartCoroutine(TypeLine($"One last Step, water your crop, if the soil is dry, the crop will stop growing"));
        while (!waterPlant)
        {
            yield return null;
        }
        yield return new WaitForSeconds(2f);

        //day
        StartCoroutine(TypeLine($"Well, after all that hard work, its time to wait."));
        yield return new WaitForSeconds(5f);
        StartCoroutine(TypeLine($"Press the night Button on your bottom left to skip to the next day"));
        yield return new WaitForSeconds(5f);
        StartCoroutine(TypeLine($"Each day, your energy points refill. Also, the Weather and Season, have a impact on your crop growth."));
        yield return new WaitForSeconds(8f);
        StartCoroutine(TypeLine($"If your lucky, its raining and you dont have to water your crop. The crop growth is faster in summer, in winter you harvest less crops. Maybe its smart to wait until its spring to harvest your crops"));
        yield return new WaitForSeconds(12f);
        StartCoroutine(TypeLine($"Wait for the Wheat to grow. Take care of your plant Test the toolbar yourself, what do you need to press and do, to harvest the crop?"));
        while (!harvestedPlant)
        {
            yield return null;
        }
        StartCoroutine(TypeLine($"Now sell your harvested crops and buy 2x wheat seeds and 1x oat seed, plant them, and harvest"));
        // Only 5 s pass before the missions line; the sell-and-buy task is announced, but no flag
        // is checked for it.
        yield return new WaitForSeconds(5f);

        //mission
        StartCoroutine(TypeLine($"Now lets come to missions, you have to complete these missions, to avoid the village to starve to death. When you are unable to send them food, you loose. So Missions are priority number one"));
        yield return new WaitForSeconds(10f);

        //buildings
        StartCoroutine(TypeLine($"One last important thing to completing the missions are Buildings. Build one Windmill, deselect any item (in the toolbar) and click on the building."));
        while (!clickbuilding)
        {
            yield return null;
        }
        yield return new WaitForSeconds(3f);
        StartCoroutine(TypeLine($"Now click on the bake bread button. Cooking goods in the Buildings take time, just like growing crop. You also need enough ingredients to make them. So balance them out."));
        yield return new WaitForSeconds(10f);
        // The last line is started with no wait after it, and the coroutine then ends while that
        // line keeps typing.
        StartCoroutine(TypeLine($"You came far, i trust you to keep the village fed. Have fun!"));
    }
}
