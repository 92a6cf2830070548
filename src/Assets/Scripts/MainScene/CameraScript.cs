/*
 * At start, sets the orthographic camera's half-height, either fixed from a 9-unit design height
 * or derived from a 16-unit design width and the screen aspect.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    private float devHeight = 9f;
    private float devWidth = 16f;
    public string scaleMode = "fixedHeight";
    // Start is called before the first frame update
    void Start()
    {//屏幕长宽比
        float screenAspect = Screen.width * 1.0f / Screen.height;
        //摄像机需要调整的可视区的大小
        float cameraHeight = 0f;
        switch (scaleMode)
        {//以宽为基准
            case "fixedWidth":
                // Example: on a 4:3 screen the aspect is 1.333, so 16 / 2 / 1.333 = 6, which keeps
                // 16 units visible across. Any other mode string leaves the size at 0.
                cameraHeight = devWidth / 2 / screenAspect;
                break;//以高为基准
            case "fixedHeight":
                cameraHeight = devHeight/2;
                break;

        }
        //设置摄像机的正交投影的长度
        GetComponent<Camera>().orthographicSize = cameraHeight;
        Debug.Log(cameraHeight);
    }
}
