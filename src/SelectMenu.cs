/*
 * Runs the character select screen. Start builds one image button per PlayerData entry under the
 * player object, looks up the text fields and wires each button to start the battle. Each Update
 * writes the selected entry's name and type, selects its button, and steps index left or right
 * once per key press. Choosing starts loading the battle scene and adds a new Player built from
 * the selected entry to the team.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

class SelectMenu : MonoBehaviour
{
    [SerializeField] private GameObject CharacterPrefab;
    private GameObject CharacterParent;
    private List<PlayerParam> Players = new List<PlayerParam>();
    private List<Button> PlayerObjects = new List<Button>();

    private int index;
    private bool leftflag = true;
    private bool rightflag = true;

    private TextMeshProUGUI playerName;
    private TextMeshProUGUI playerType;
    private TextMeshProUGUI playerExplanation;
    private List<GameObject> PlayerObj;

    private string targetSceneName = "batlescene";

    private List<string> typeList = new List<string>();

    public TeamData team;

    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        // A fresh Team replaces any earlier roster each time the screen starts.
        team.players = new Team();
        CharacterParent = GameObject.Find("player");
        Players = PlayerData._List;
        setCharacterData();
        getObjects();
        SetListeners();
        typeList.Add("格闘タイプ");
        typeList.Add("魔法タイプ");
        // Padding with a placeholder gives typeList at least one entry per player, so setCharacter
        // can index it with any valid index.
        while (typeList.Count < Players.Count)
        {
            typeList.Add("仮タイプ");
        }

    }

    private void SetListeners()
    {
        for (int i = 0; i < PlayerObjects.Count; i++)
        {
            // All buttons share one handler, which uses index rather than the button that was
            // clicked.
            PlayerObjects[i].onClick.AddListener(TaskOnClick);
        }
    }
    public void moveToScene()
    {

        // LoadScene completes in a later frame, so the player is still added to the team after
        // this call returns.
        SceneManager.LoadScene(targetSceneName);
        Player player = new Player(PlayerData._List[index]);
        team.players.addMember(player);

    }

    private void TaskOnClick()
    {

        moveToScene();
    }
    // Update is called once per frame
    void Update()
    {
        setCharacter(Players);

        changeSelectedButton(index);

        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            // The flag lets a held key move index only once; it is set again when both keys for
            // that side are released.
            if (leftflag)
            {
                leftflag = false;
                if (index > 0)
                {
                    index--;
                }
            }

        }

        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            if (rightflag)
            {
                rightflag = false;
                // Together with the left-side check, this keeps index between 0 and the button
                // count - 1.
                if (index < PlayerObjects.Count - 1)
                {
                    index++;
                }
            }
        }

        if (!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.A))
        {
            leftflag = true;
        }
        if (!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.D))
        {
            rightflag = true;
        }
    }

    private void setCharacter(List<PlayerParam> players)
    {
        playerName.text = players[index].name;
        playerType.text = typeList[index];

    }

    private void changeSelectedButton(int num)
    {
        PlayerObjects[num].Select();
    }

    private void setCharacterData()
    {
        for (int i = 0; i < Players.Count; i++)
        {
            GameObject player = Instantiate(CharacterPrefab);
            PlayerObjects.Add(player.GetComponent<Button>());
            player.transform.parent = CharacterParent.transform;


            // The rect covers the whole image, and the Vector2.zero pivot anchors the sprite at
            // its bottom-left corner.
            PlayerObjects[i].GetComponent<Image>().sprite =
                Sprite.Create(Players[i].image,
                new Rect(0, 0, Players[i].image.width, Players[i].image.height),
                Vector2.zero);

            // step = 1200 / (2 * n) in integer math and x = 750 - n * step / 2 + i * step; with 3
            // players step is 200 and x is 450, 650 and 850, all at y 350.
            player.GetComponent<RectTransform>().anchoredPosition = new Vector2(750 - (Players.Count * (1200 / (2 * Players.Count)) / 2) + i * (1200 / (2 * Players.Count)), 350);
        }
    }
    private void getObjects()
    {

        playerName = GameObject.Find("name").GetComponent<TextMeshProUGUI>();
        playerType = GameObject.Find("type").GetComponent<TextMeshProUGUI>();
        playerExplanation = GameObject.Find("explanation").GetComponent<TextMeshProUGUI>();

    }
}
