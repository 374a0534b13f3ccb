/*
	TextAreaScript

	일반 개체에 붙여주면 해당 설명을 갖게됩니다.
	public string helpDescription;
	에 설명을 입력해주시면 됩니다.
*/ 

using UnityEngine;

public class TextAreaScript : MonoBehaviour {
	public string helpDescription;
}
