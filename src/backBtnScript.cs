using UnityEngine;
using UnityEngine.SceneManagement;

public class backBtnScript : MonoBehaviour
{

    bool flag;
    public string goToPreviousScene;
    // Use this for initialization
    void Start()
    {
        flag = true;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey stays true while the key is held, and flag lets the scene load only once. Escape
        // is also the Android back key.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (flag)
            {
                flag = false;
                Application.LoadLevel(goToPreviousScene);
            }
        }
    }
}
