/*
 * Console entry point that passes the command-line arguments straight to CommandlineApp.Run.
 */
using System;
using MeldaZa.Products.Mats.Core.Application;

namespace Cli
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            CommandlineApp.Run(args);
        }
    }
}
