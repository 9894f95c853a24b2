using System;
using System.Linq;
using VaultExplorer.Common.Enums;

namespace VaultExplorer.Common.Utils
{
    public static partial class Helpers
    {
        private const string Digits = "0123456789";
        private const string UpperLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>The sequence a level of a revision naming scheme counts with (the vault names it, or lists its characters).</summary>
        public static RevisionSequence ULB_RevisionSequenceFromString(string sequence)
        {
            if (string.IsNullOrEmpty(sequence) || sequence.All(c => !char.IsLetter(c)) || sequence.IndexOf("Numeric", StringComparison.OrdinalIgnoreCase) >= 0 && sequence.IndexOf("Alpha", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return RevisionSequence.RevisionNumerical;
            }
            if (sequence.IndexOf("Lower", StringComparison.OrdinalIgnoreCase) >= 0 || sequence.Where(char.IsLetter).All(char.IsLower))
            {
                return RevisionSequence.RevisionAlphaNumericLowerCase;
            }
            return RevisionSequence.RevisionAlphaNumericUpperCase;
        }

        /// <summary>The first ID of a level: "1" (numerical) or "A"/"a", padded to the minimum width ("01", "0A").</summary>
        public static string GetInitialRevId(RevisionSequence sequence, int minimumWidth, string prefix)
        {
            var first = sequence == RevisionSequence.RevisionNumerical ? "1" : sequence == RevisionSequence.RevisionAlphaNumericLowerCase ? "a" : "A";
            return (prefix ?? string.Empty) + first.PadLeft(Math.Max(minimumWidth, 1), '0');
        }

        /// <summary>
        /// The ID after the given one in the level's sequence, at least minimumWidth long: "9" -> "10",
        /// "A" -> "B", "Z" -> "AA", "0Z" -> "1A"; an empty ID gives the initial one.
        /// </summary>
        public static string IncrementRevId(RevisionSequence sequence, int minimumWidth, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return GetInitialRevId(sequence, minimumWidth, string.Empty);
            }
            var alphabet = sequence == RevisionSequence.RevisionNumerical ? Digits : sequence == RevisionSequence.RevisionAlphaNumericLowerCase ? UpperLetters.ToLowerInvariant() : UpperLetters;
            var chars = id.ToCharArray();
            int i = chars.Length - 1;
            for (; i >= 0; i--)
            {
                var index = alphabet.IndexOf(chars[i]);
                if (index < 0 && char.IsDigit(chars[i]))
                {
                    // A padding digit before the letters.
                    var digit = chars[i] - '0';
                    if (digit < 9)
                    {
                        chars[i] = (char)('0' + digit + 1);
                        break;
                    }
                    chars[i] = '0';
                    continue;
                }
                if (index < alphabet.Length - 1)
                {
                    chars[i] = alphabet[index + 1];
                    break;
                }
                chars[i] = alphabet[0];
            }
            var result = new string(chars);
            if (i < 0)
            {
                result = (alphabet == Digits ? "1" : alphabet.Substring(0, 1)) + result;
            }
            return result.PadLeft(Math.Max(minimumWidth, 1), '0');
        }

        /// <summary>The signed-in user works with an editor's licence (else the explorer's commands are read-only).</summary>
        public static bool GetIsEditorsLicense()
        {
            var module = DXP.IClientHelper.GetServerModuleByName(DXP.GlobalVars.Client, "EDesignData");
            return DXP.Utils.IsUsingEditorLicense(module as RT_ClientServerInterface.IServerSecurity);
        }

        /// <summary>The vault's server offers the task (approval request) service.</summary>
        public static bool TaskServiceIsAvailable(IEDMS_Vault vault)
        {
            return vault != null && DXP.Edms.GetDxpServerManager()?.GetTaskService() != null;
        }
    }
}
