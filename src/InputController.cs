/*
 * Each frame, reads the keyboard axes into the static moveDirection on the XZ plane, and raises
 * Actions.OnEscape when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputController : MonoBehaviour
{
    public static Vector3 moveDirection;

    void Update()
    {
        KeyboardInput();
    }
    

    void KeyboardInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Actions.OnEscape?.Invoke();
        }
        moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
    }
 }
