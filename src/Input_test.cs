/*
 * Links this object's InputField to the save name: it shows the stored name when enabled, logs
 * each edit, and stores non-empty final text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class Input_test : MonoBehaviour
{
    void Start()
    {
        transform.GetComponent<InputField>().onValueChanged.AddListener(Changed_Value);
        transform.GetComponent<InputField>().onEndEdit.AddListener(End_Value);
    }
    private void OnEnable()
    {
        transform.GetComponent<InputField>().text = GameSave.Instance.SaveName;
    }
    //当输入框文字发生改变，输出改变后的数值
    //当输入框内文字回车时候，Enter或者鼠标焦点离开输入框的时候，输出输入框内的值
    public void Changed_Value(string inp)
    {
        Debug.Log("正在输入:" + inp);
    }

    public void End_Value(string inp)
    {
        // Empty final text keeps the stored name. Only the logged value falls back to it; the
        // field is not refilled until the next enable.
        if (inp != string.Empty)
        {
            GameSave.Instance.SaveName = inp;
        }
        else
        {
            inp = GameSave.Instance.SaveName;
        }
        Debug.Log("文本内容:" + inp);
    }
}
