namespace ZenvaTia
{
    public static class ControllerConfig
    {
        /// <summary>
        /// The readme ZenvaTiaController.SaveReadme writes, after the controller's folder.
        /// </summary>
        public const string ReadmeFile = @"\readme.txt";
    }
}
