/*
 * Enlarges a card to 1.2 times its size while the pointer is over it and returns it to unit scale
 * when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace WELRINOR
{
	public class TouchCardShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
	{
		public void OnPointerEnter(PointerEventData eventData)
		{
			gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			gameObject.transform.localScale = Vector3.one;
		}

		public Transform smallcard;
	}
}
