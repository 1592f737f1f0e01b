/*
 * Holds one console command: a description, help text and a delegate that takes a string and
 * returns a string.
 */
using System;
using UnityEngine;

namespace TitanConsole
{
    public class ConsoleCommand
    {
        public string description;
        public Func<string, string> method;
        public string helpText;

        public ConsoleCommand(string description, Func<string, string> method, string helpText)
        {
            this.description = description;
            this.method = method;
            this.helpText = helpText;
        }
    }
}
