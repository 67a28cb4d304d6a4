using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Implicit values count from 0 in declaration order. Each True and False entry follows its
	/// base event, so inserting any entry shifts every later value.
	/// </summary>
	public enum Trigger
	{
		//클릭 할 때 마우스를
		//마우스를 클릭에 대한 샘플 상호 작용, 및 마우스 커서 개체 (대문자 및 소문자 구분) 이름입니다. 마우스는 UI중 하나 또는 클릭에 대한 상호 작용을 유도하지 않는다 (라 법선 마우스 커서가 어떻게 테스트해야 UI 이벤트 트리거 메커니즘 해산,하려고).
		OnClick,
		
		//마우스 호버링 오브젝트 이벤트
		OnHover,
		
		//누르거나 수동 객체 이벤트는 가까운 공간이
		OnPress,
		
		//표시됩니다 마우스가 개체 이동합니다 / 또는 입력 장치 (HOL 충돌기는 또한 입력에 의해 검사, 기존의 마우스 대신에를 대신 해 가능하다!), 샘플 객체의 호버링 설정 마우스를 알려진 검출 커서.
		OnHoverTrue,
		OnHoverFalse,
		
		//등록으로 표시됩니다 마우스를 / 또는 입력 장치 (여부 UI 컨트롤러를 누르거나 활성화 검출 컨트롤 &#39;마우스 범위를 커버하는 것, 호버링 상태 그러나 해당 지역 내에서 마우스를 누르고 판단하기 위해 선택한),
		OnPressTrue,
		OnPressFalse,
		
		//객체 컨트롤 상태에 볼 수 있도록, 자신의 비주얼 모델이 변경되면 다시 돌아올 수있는 공유 대상입니다,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		
		//더블 터치 이벤트 OnClick
		OnDoubleClick,
		
		//선택한 이벤트 OnSelect
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
