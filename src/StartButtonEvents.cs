using UnityEngine;
using UnityEngine.UI;

public class StartButtonEvents : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }


    // Update is called once per frame
    void Update()
    {

    }

    void TaskOnClick()
    {
        Application.LoadLevel("Scenes/Levels/Level1");
    }
}
