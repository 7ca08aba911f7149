namespace Jiangxi
{
    class Program
    {
        /// <summary>
        /// Empty entry point; running it exits without doing anything.
        /// </summary>
        static void Main(string[] args)
        {
            
        }
    }
}
