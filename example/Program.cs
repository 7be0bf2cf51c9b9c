using System;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// Starts the game and plays the input lines; exits with 1 if anything failed.
        /// </summary>
        public static int Main()
        {
            var failed = !Session.Start(Console.Out);
            failed |= !Session.Play(Console.In, Console.Out);
            return failed ? 1 : 0;
        }
    }
}
