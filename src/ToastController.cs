/*
 * Controls a toast: SetText writes into the Text component on the text object, and Destroy removes
 * the toast's whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ToastController : MonoBehaviour
{
    public GameObject text;

    // Use this for initialization
    void Start()
    {
        
    }

    public void SetText(string txt)
    {
        text.GetComponent<Text>().text = txt;
    }

    /// <summary>
    /// Inside, the one-argument call resolves to the inherited Object.Destroy, not to this
    /// parameterless method.
    /// </summary>
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
