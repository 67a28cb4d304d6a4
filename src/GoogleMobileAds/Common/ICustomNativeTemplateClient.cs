using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// All assets are addressed by string name. GetAvailableAssetNames lists the names, while
    /// GetImageByteArray and GetText fetch by name. PerformClick reports a click on a named asset,
    /// and RecordImpression reports a view without any asset name.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// 상수 템플릿 ID입니다.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// 바이너리 데이터 형의 입력 매개 변수, 이미지 템플릿 필드에서 이미지 자산을 반환하지 않습니다.
        /// 같은 이름의 템플릿 생성을 위한 필드는 키가 돌 변환 인서트 수 있습니다.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// 의 문자 모델, 이 지역의 이름을 수정할 수 없습니다.
        /// 커스텀 템플릿 타이프 커스텀 필드를 모두 UI로 나옵니다.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// 입력 매개를 문자로 문자열 필드를 템플릿 지원 커스텀 필드 반환은 실패로 출력되지 않습니다.
        /// 필드 이름과 이름과의 차이 값으로 반환 된 문자열을 작성하여 설정 커스텀 필드를 문자열로 변환 할 수 있습니다.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// web, 클릭 행위 문학 WebView 오프닝 이벤트가 영수증 포함 내부 마우스 클릭 ,
        /// 인수입니다.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// 사용자가 에셋하지 않고, 노출 횟수의 보고를 클릭 읽을 때, 문학 발매 영수증.
        /// </summary>
        void RecordImpression();
    }
}
