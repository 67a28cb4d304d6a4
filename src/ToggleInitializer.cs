using UnityEngine;

// GameScene의 Toggle 기능을 초기화 시키는 스크립트
public class ToggleInitializer : MonoBehaviour
{
	// Setting PopUp의 Toggle
	UIToggle m_uiToggle;
	
	void Start () 
	{
		// GameSceen을 로드했을 때 Toggle을 실행시킴
		// 2가 true, 1이 false
		// Toggle이 실행될 때 GameScene에서 MinBlockPickUp을 2 or 1로 바꿔줌
		m_uiToggle = GetComponent<UIToggle>();
		
		// Any MinBlockPickUp other than 2 shows the toggle as off.
		m_uiToggle.value = MagneticPuzzle.GameManager.MinBlockPickUp == 2? true : false;		
	}
	
	// 버튼 체인지에 쓰임
	// 이 함수가 호출될 때 마다 GameScene의 MinBlockPickUp이 2 or 1로 초기화 됨 
	public void ChangeState(bool state)
	{	
		// On writes 2 and off writes 1. Other values are never written here.
		MagneticPuzzle.GameManager.MinBlockPickUp = state ? 2 : 1;		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
