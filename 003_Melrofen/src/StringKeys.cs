    /// <summary>
    /// Holds four strings read from ResourceText once, in the static constructor, before the class
    /// is first used. The private constructor keeps the class from being instantiated.
    /// </summary>
    internal sealed class StringKeys
    {
        public static readonly string FirstKey;
        public static readonly string SecondKey;
        public static readonly string ThirdKey;
        public static readonly string FourthKey;

        private StringKeys()
        {
        }

        static StringKeys()
        {
            StringKeys.FirstKey = ResourceText.bxq(16105);
            StringKeys.SecondKey = ResourceText.bxq(15916);
            StringKeys.ThirdKey = ResourceText.bxq(15700);
            StringKeys.FourthKey = ResourceText.bxq(16011);
        }
    }
