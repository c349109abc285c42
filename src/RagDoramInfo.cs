namespace RagDoram
{
    /// <summary>
    /// Paths of the pictures shipped as resources under image/.
    /// </summary>
    public static class RagDoramInfo
    {
        public static class ImageResourcePath
        {
            /// <summary>
            /// Relative resource path of a class's picture for one gender, named by the class id:
            /// CLASS_SUMMONER as a woman gives "/image/class/4218_w.png".
            /// </summary>
            public static string GetClassImagePath(GlobalRagInfo.CLASS_INFO classInfo, bool isMan)
            {
                return "/image/class/" + ((int)classInfo).ToString() + (isMan ? "_m" : "_w") + ".png";
            }
        }
    }
}
