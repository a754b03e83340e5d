/*
 * Alternates the attached Animation between two clips on each left click while
 * UIManager.IsClickSenec returns true.
 */
using UnityEngine;

public class TestAnimat : MonoBehaviour
{
		private Animation animtor;
		private bool op = false;
		void Start ()
		{
				animtor = GetComponent<Animation> ();
		}

		void Update ()
		{
				if (UIManager.IsClickSenec () && Input.GetMouseButtonDown (0)) {
						if (op) {
								animtor.CrossFade ("Ideal0");
						} else {
								animtor.CrossFade ("Ideal1");
						}
						// Because op starts false, the first click fades to Ideal1.
						op = op ? false : true;
				}

		}
}
