/*
 * Runs the target cursor. Once setEnemies has supplied a team, FixedUpdate steps an index with the
 * arrow keys, one step per key press. It maps that index to an enemy through a fixed screen order,
 * skips inactive enemies, and moves the arrow above the chosen enemy's projected position.
 * UISelectAction reads the final choice through selectTarget.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UISelectTarget : MonoBehaviour
{
    /// <summary>
    /// Input and cursor updates stay off until setEnemies turns this on; FixedUpdate needs enemies
    /// to be set.
    /// </summary>
    private bool flag;
    /// <summary>
    /// Each flag clears on a press and sets again on release, so holding an arrow moves the cursor
    /// only once.
    /// </summary>
    private bool leftflag = true;
    private bool rightflag = true;
    [SerializeField]
    int target;
    [SerializeField]
    int index;
    RectTransform arrowTransform;
    Actors3D actors3d;
    private Team enemies;

    public void changeflag(bool is_operatable)
    {
        flag = is_operatable;
    }
    // Start is called before the first frame update
    void Start()
    {
        actors3d = GameObject.Find("3D").GetComponent<Actors3D>();
        arrowTransform = GameObject.Find("Target").GetComponent<RectTransform>();
    }

    public void setEnemies(Team enemies)
    {
        this.enemies = enemies;
        if (!flag)
        {
            flag = true;
        }
    }

    public int selectTarget()
    {

        // C# % keeps the sign, so a negative index is wrapped back into 0..Count-1; with index -1
        // and 3 enemies, cursor becomes 2.
        var cursor = index % enemies.Count;
        if (cursor < 0)
        {
            cursor = enemies.Count + cursor;
        }

        // Only entries below the team size count. With 3 enemies the order becomes 2, 0, 1, so
        // cursor 0 picks member 2, cursor 1 picks member 0 and cursor 2 picks member 1.
        int[] screenOrder = { 4, 2, 0, 1, 3 };
        int i = 0;
        for (int j = 0; j < 5; j++)
        {


            if (screenOrder[j] < enemies.Count)
            {
                if (cursor == i)
                {
                    return screenOrder[j];
                }
                i++;

            }

        }
        return 0;

    }


    // Update is called once per frame
    void FixedUpdate()
    {
        if (flag)
        {
            if (Input.GetKey(KeyCode.LeftArrow) && leftflag)
            {

                leftflag = false;
                index--;
            }
            if (Input.GetKey(KeyCode.RightArrow) && rightflag)
            {

                rightflag = false;
                index++;
            }

            if (!Input.GetKey(KeyCode.LeftArrow))
            {
                leftflag = true;
            }

            if (!Input.GetKey(KeyCode.RightArrow))
            {
                rightflag = true;
            }
            target = selectTarget();

            // If the pointed enemy is inactive, the index steps right up to five times to find an
            // active one. If no enemy is active, the arrow stays where it was.
            if (enemies.allMember[selectTarget()].isActive())
            {
                setCursorTransform(selectTarget());
            }
            else if (enemies.getActiveMember().Count > 0)
            {

                for (int i = 0; i < 5; i++)
                {
                    index++;
                    if (enemies.allMember[selectTarget()].isActive())
                    {
                        setCursorTransform(selectTarget());
                        break;
                    }

                }

            }
        }
    }

    private void setCursorTransform(int i)
    {


        Vector3 worldCoords = actors3d.getActorTransform(enemies.allMember[i]);
        Vector2 screenCoord = RectTransformUtility.WorldToScreenPoint(Camera.main, worldCoords);
        // Lifts the arrow 150 screen pixels above the enemy's projected position.
        screenCoord.y += 150;
        arrowTransform.position = screenCoord;

    }

}
