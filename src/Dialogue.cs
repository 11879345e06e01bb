using UnityEngine;

[System.Serializable]
//делаем этот класс доступным в инспекторе
public class Dialogue
{
    public string name;

    /// <summary>
    /// Gives each sentence an Inspector box 3 to 10 lines tall, scrolling beyond that.
    /// </summary>
    [TextArea(3, 10)]
    public string[] sentences;
}
