using pelnodexRefInterface;
using System.Windows.Forms;

namespace beldaNia.UIHandler
{
    /// <summary>
    /// 프로젝트 Form 은 전적으로 Caller 의 UI 구성 요소에 의해 생성된다.
    /// 노트 처방 조회 폼 생성을 UI Component 객체에 위임하다.
    /// </summary>
    public interface IFormHandler
    {
        /// <summary>
        /// Builds the form without showing it; ShowTnoteForm also displays it.
        /// </summary>
        Form CreateTnoteForm(CreateTnoteFormArgs args);
        void ShowTnoteForm(CreateTnoteFormArgs args);
       
    }
}
