namespace SUIFW
{
    /// <summary>
    /// How a form is placed and shown. A form sets these in its Awake; UIManager reads the show
    /// mode when the form is opened or closed.
    /// </summary>
    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;

        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
    }
}
