/*
 * Acts as a pressure button. The first collision from an object tagged enemy, Bullet, Head, Hero
 * or HangObject plays its own animation, starts buttonPressed on every MoveAbleSlide, and
 * schedules the prisoner sequence. After three seconds the prisoner's child t1 starts its
 * animation. At six seconds it switches to Run, faces the chosen direction and moves 100 local
 * units over 6 seconds; if its Enemy is still alive, the level-fail panel opens.
 */
using UnityEngine;

public class OpenGateScript : MonoBehaviour
{
    public MoveAbleSlide[] moveAbleSlidesList;
    private bool isPressed;
    public int tutorialStep;
    private tk2dSpriteAnimator anim;
    public GameObject dancingPrisoner;
    private GameObject prisonerBody,prisoner;
    public Constant.PrisnoerRunDirection prisonerDir=Constant.PrisnoerRunDirection.LEFT;

    void Start()
    {
       
        // The dancing prisoner's collider therefore never reaches OnCollisionEnter2D on this
        // button.
        Physics2D.IgnoreCollision(this.gameObject.collider2D, dancingPrisoner.collider2D);
            
        
    }

    void OnCollisionEnter2D(Collision2D colObj)
    {
        if (!isPressed && ( colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Head" ||colObj.gameObject.tag == "Hero"||colObj.gameObject.tag=="HangObject"))
        {
            this.GetComponent<tk2dSpriteAnimator>().Play();
            // Setting isPressed makes the gate sequence run once per button.
            isPressed = true;
            foreach (MoveAbleSlide obj in moveAbleSlidesList)
            {
                StartCoroutine(obj.buttonPressed());
            }
            Invoke("playDanceAnimation", 3f);
            Invoke("runPrisoner", 6);
        }

        // Runs on every collision, whatever the tag. The saved tutorial flag lets a step advance
        // the handler only once.
        if (GameObject.FindGameObjectWithTag("TutorialHandler") != null)
        {
            if (!PreferenceManager.getHasTutorialPlayed(tutorialStep))
            {
                if (GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == tutorialStep)
                {
                    GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
                    PreferenceManager.setTutorialPlayed(tutorialStep);
                }
            }
        }
    }
    void playDanceAnimation()
    {
        // anim and prisonerBody are set here; runPrisoner relies on them, so it is scheduled later
        // (6 s against 3 s).
        anim = dancingPrisoner.transform.FindChild("t1").GetComponent<tk2dSpriteAnimator>();
        prisonerBody = dancingPrisoner.transform.FindChild("t1").gameObject;
        anim.Play();
    }
    void runPrisoner()
    {
        anim.Stop();
        anim.Play("Run");
        // RIGHT multiplies the x scale by 1, leaving it as is; LEFT flips its sign on each call.
        if (prisonerDir == Constant.PrisnoerRunDirection.RIGHT)
        {
            dancingPrisoner.transform.localScale = new Vector3(dancingPrisoner.transform.localScale.x*1f, dancingPrisoner.transform.localScale.y, dancingPrisoner.transform.localScale.z);
        }
        else if (prisonerDir == Constant.PrisnoerRunDirection.LEFT)
        {
            dancingPrisoner.transform.localScale = new Vector3(dancingPrisoner.transform.localScale.x*-1, dancingPrisoner.transform.localScale.y, dancingPrisoner.transform.localScale.z);
        }
        iTween.MoveTo(prisonerBody, iTween.Hash("x", prisonerBody.transform.localPosition.x+100, "time", 6f,"easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.none,"islocal",true));
        // The parent's collider is turned off before its Enemy's alive flag is checked.
        prisonerBody.transform.parent.collider2D.enabled = false;
        if (prisonerBody.transform.parent.transform.GetComponent<Enemy>().isAlive)
        {
            GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
        }
        
    }
    


    
}
