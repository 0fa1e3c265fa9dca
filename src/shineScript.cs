using UnityEngine;
using System.Collections;

/// <summary>
/// Makes a star sprite glint on repeat: it fades in, holds, fades out and rotates a little each
/// cycle.
/// </summary>
public class shineScript : MonoBehaviour {

	// Эффект для звезд, плашки ходовой части.
	
	// Use this for initialization
	IEnumerator Start () {
		// One cycle is a 2–4 s pause, about 0.3 s of fade-in, a 0.6 s hold and about 0.3 s of
		// fade-out.
		while(true){
			// время до начала действия.
			yield return new WaitForSeconds(Random.Range(2f,4f));
			// условие, отвечающие за состояние прозрачности существующих объектов, в этом компоненте яркость(значение видимости/отображения) объекта, к которому будем прикреплять данный компонент 
			if(gameObject.transform.parent.gameObject.GetComponent<tk2dSprite>().color.a > 0.5f){
				// запуск функции.
				SendMessage("rotate");
				// Alpha rises 0.1 every 0.03 s, taking about ten steps from 0. Float steps can
				// overshoot 1, so alpha is then set to exactly 1.
				while(gameObject.GetComponent<tk2dSprite>().color.a < 1){
					// прибавка прозрачности по заражению объекта, в этом компоненте яркость(значение видимости/отображения) объекта, к которому будем прикреплять данный компонент 
					// параметры: r - красный, g - зеленый, b - синий, a - прозрачность, max значения для создания цвета - 1(0.1), min - 0(0.0).
					gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a + 0.1f);
					// время до начала действия.
					yield return new WaitForSeconds(0.03f);
				}
				// установка полной непрозрачности объекта.
				gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 1);
				// время до начала действия.
				yield return new WaitForSeconds(0.6f);
				// Alpha falls by the same steps, then is set to exactly 0 so the next fade-in
				// starts from zero.
				while(gameObject.GetComponent<tk2dSprite>().color.a > 0){
					// убавка прозрачности по заражению объекта, в этом компоненте яркость(значение видимости/отображения) объекта, к которому будем прикреплять данный компонент
					gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, gameObject.GetComponent<tk2dSprite>().color.a - 0.1f);				
					// время до начала действия.
					yield return new WaitForSeconds(0.03f);
				}
				// изменение прозрачности объекта
				gameObject.GetComponent<tk2dSprite>().color = new Color(gameObject.GetComponent<tk2dSprite>().color.r, gameObject.GetComponent<tk2dSprite>().color.g, gameObject.GetComponent<tk2dSprite>().color.b, 0);
			// конец условия
			}
		// конец цикла
		}

	// конец функции
	}
	
	/// <summary>
	/// Adds a random 20–100 degree turn around z over 2 s through iTween. Successive glints add up,
	/// so the star keeps turning further.
	/// </summary>
	IEnumerator rotate(){
		// подключение библиотеки iTween, поворот на случайный угол от 20 до 100, длительность 2 секунды.
		iTween.RotateAdd(gameObject, new Vector3(0,0,Random.Range(20f,100f)),2);
		// задержка времени 2 секунды.
		yield return new WaitForSeconds(2);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
