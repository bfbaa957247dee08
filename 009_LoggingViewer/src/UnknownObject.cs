namespace LogistikInterface.LIMessage
{
    /// <summary>
    /// A value of a logged message's data that the viewer has no type for (an unknown_object, a
    /// nested message or any other element): it keeps the logged text.
    /// </summary>
    public class UnknownObject
    {
        public string Text { get; private set; }

        public UnknownObject(string text)
        {
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
