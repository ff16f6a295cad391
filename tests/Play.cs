using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the levels that the example program builds, frame by frame, as the program does.
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    protected static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    // A touch that begins at the point, then a frame with no finger down.
    protected static void Touch(float x, float y)
    {
        Input.touches = new[] { new Touch { position = new Vector2(x, y), phase = TouchPhase.Began } };
        Frames(2);
    }

    protected static void Key(KeyCode key)
    {
        Input.keysDown.Add(key);
        Frames();
    }

    protected static void Axes(float vertical, float horizontal)
    {
        Input.axes["Vertical"] = vertical;
        Input.axes["Horizontal"] = horizontal;
    }

    protected static T Find<T>() { return Object.FindObjectOfType<T>(); }

    protected static CarControl Car(int index)
    {
        return Engine.objects.Select(o => o.GetComponent<CarControl>()).First(c => c != null && c.carIndex == index);
    }

    protected static void Spin(CarControl car, float rpm)
    {
        foreach (var wheel in car.wColDrive)
            wheel.rpm = rpm;
    }
}
