/*
 * Shows a damage number as a text label that starts disabled. SetPosition puts it on an enemy's
 * slot, using a fixed coordinate table keyed by team size and member index, or on one fixed point
 * for anyone not in the enemy team.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIDamage : MonoBehaviour
{
    TMP_Text tMP_Text;

    void Awake()
    {
        tMP_Text = GetComponent<TMP_Text>();
        tMP_Text.enabled = false;

    }

    public void SetText(string text)
    {
        tMP_Text.text = text;
    }

    public void SetActive(bool active)
    {
        tMP_Text.enabled = active;
    }

    /// <summary>
    /// allNum is the team size and num the member index; the result is a local canvas position. Any
    /// size other than 1 to 4 uses the five-slot layout. An index with no entry keeps the starting
    /// (3, 3); for example, allNum 3 with num 5 returns (3, 3).
    /// </summary>
    public (float, float) GetPosition(int allNum, int num)
    {
        (float x, float y) = (3, 3);

        if (allNum == 1)
        {
            (x, y) = (-72.9f, 0f);
        }
        else if (allNum == 2)
        {
            if (num == 0)
            {
                (x, y) = (-74.1f, 20f);
            }
            else
            {
                (x, y) = (25f, 3.5f);
            }
        }
        else if (allNum == 3)
        {
            if (num == 0)
            {
                (x, y) = (-71.1f, 36.7f);
            }
            else if (num == 1)
            {
                (x, y) = (21f, 13.4f);
            }
            else if (num == 2)
            {
                (x, y) = (-175f, -6.6f);
            }
        }
        else if (allNum == 4)
        {
            if (num == 0)
            {
                (x, y) = (-76f, 25f);
            }
            else if (num == 1)
            {
                (x, y) = (30f, 0f);
            }
            else if (num == 2)
            {
                (x, y) = (-173.4f, 9.2f);
            }
            else if (num == 3)
            {
                (x, y) = (116f, 35f);
            }
        }
        else
        {
            if (num == 0)
            {
                (x, y) = (135f, 29f);
            }
            else if (num == 1)
            {
                (x, y) = (-60f, 40f);

            }
            else if (num == 2)
            {
                (x, y) = (-276.5f, 58.3f);

            }
            else if (num == 3)
            {
                (x, y) = (-173f, -10f);
            }
            else
            {
                (x, y) = (32f, 50f);
            }


        }
        return (x, y);
    }


    public void SetPosition(Actor actor, Team enemies, Vector3 myposition)
    {
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();

        if (enemies.isMember(actor))
        {

            // The index comes from allMember, including inactive members, so an enemy keeps its
            // slot after others fall.
            var allNum = enemies.allMember.IndexOf(actor);
            var (x, y) = GetPosition(enemies.Count, allNum);
            // Only x and y come from the table; z comes from the actor's 3D position.
            Vector3 position = new Vector3(x, y, myposition.z);
            rectTransform.localPosition = position;
        }
        else
        {
            rectTransform.localPosition = new Vector3(170f, -80f, 0);
        }
    }



}
