/*
 * Drag handler for a UI piece: it follows the pointer while dragged and, on release, snaps onto
 * the object named imgPos if close enough, setting GuideCol.isPassYi so the guide moves on;
 * otherwise it goes back to where it started. Drag and drop each play a brick sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WFramework;
using WFramework.Managers;

public class Child2Drag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    private Transform imgPos;
    private Vector3 startPosition;
    void Start()
    {
        imgPos = GameObject.Find("imgPos").transform;
        startPosition = transform.position;


    }

    public void OnBeginDrag(PointerEventData eventData)
    {

        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.brick, SoundManager.BrickMusic.dragMusic.ToString());


    }

    public void OnDrag(PointerEventData eventData)
    {

        transform.position = Input.mousePosition;
        transform.SetAsLastSibling();

    }


    public void OnEndDrag(PointerEventData eventData)
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.brick, SoundManager.BrickMusic.dropMusic.ToString());
        // A drop 60 units from imgPos snaps onto it; one 100 away returns to startPosition.
        if (Vector3.Distance(transform.position, imgPos.position) < 80)
        {
            transform.position = imgPos.position;
            GuideCol.isPassYi = true;
        }
        else
        {
            transform.position = startPosition;
        }


    }



}
