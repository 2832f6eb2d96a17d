using System;
using System.Collections.Generic;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.KeypadUmsGenerator.Labels
{
    /// <summary>
    /// Writes the UMS user labels file.
    /// </summary>
    /// <remarks>
    /// Layout; every 16-bit value is big-endian and every offset is counted from the start of the
    /// file:
    /// <code>
    /// 0x00  u8   reserved, 0
    /// 0x01  u16  file size (whole file, footer included)
    /// 0x03  u8   L, number of languages           (bytes 0-3 are UmasUserLabelsFileStruct)
    /// 0x04  u16  M, number of mnemonics
    /// 0x06  u16  offset of the mnemonic name table
    /// 0x08  L x { 2 ASCII bytes ISO 639-1 code, u16 offset of that language's text table }
    ///       name table:      M x u16 offset of a mnemonic name
    ///       L text tables:   M x u16 offset of a text, in the same mnemonic order
    ///       string pool:     the M names, then the texts language by language
    ///       [CRC-16/MODBUS of all bytes before it, 2 bytes][UMAS frame "UL" + version, 4 bytes]
    /// </code>
    /// The languages are those of ActivatedLanguages, in that order. The mnemonics are sorted by
    /// the bytes of their names (ordinal), so that the keypad can search them by dichotomy.
    /// A name is the mnemonic value in code page 1252, NUL-terminated and padded with a second
    /// NUL when needed to an even length. A text is UTF-16 big-endian ended by 0x0000. Tables and
    /// strings therefore all start at even offsets.
    /// The generation fails (no exception) when the label version is not 0xDD01xxxx, when a
    /// language code has no 2-character ASCII string value or is activated twice, when a
    /// mnemonic value is null, duplicated, contains NUL or is not representable in code page
    /// 1252, when a text contains NUL or a surrogate (the display only has 16-bit characters),
    /// when more than 255 languages or 65535 mnemonics are given, or when the file would exceed
    /// 65535 bytes.
    /// </remarks>
    public sealed class UmsLabelsFileGenerator : IUmsLabelsFileGenerator
    {
        /// <summary>
        /// File type written in the UMAS frame.
        /// </summary>
        private const string FileTypeTag = "UL";

        /// <summary>
        /// Length of the fixed part of the header, before the language entries.
        /// </summary>
        private const int FixedHeaderLength = 8;

        /// <summary>
        /// Length of one language entry.
        /// </summary>
        private const int LanguageEntryLength = 4;

        /// <summary>
        /// Code page of the mnemonic names, the one used for the labels of the display application.
        /// </summary>
        private static readonly Encoding MnemonicEncoding = Encoding.GetEncoding(1252);

        private IUserLabelConfiguration _configuration;
        private uint _labelVersion;

        /// <summary>
        /// Sets the input of the next generations.
        /// </summary>
        /// <param name="configuration">The user labels configuration, never null.</param>
        /// <param name="labelVersion">Version of the display label format, 0xDD01xxxx.</param>
        /// <param name="requireAllTranslations">Not used: a missing or empty text is written empty.</param>
        public void Initialize(IUserLabelConfiguration configuration, uint labelVersion, bool requireAllTranslations)
        {
            _configuration = configuration;
            _labelVersion = labelVersion;
        }

        /// <summary>
        /// Generates the labels file from the current state of the configuration.
        /// </summary>
        /// <param name="appendFooter">Not used: the CRC and the UMAS frame are always appended.</param>
        /// <returns>The result, never null.</returns>
        public IUmsFileGenerationResult Generate(bool appendFooter)
        {
            byte[] data;
            if (!TryGenerate(out data))
            {
                return UmsFileGenerationResult.Failure();
            }

            return UmsFileGenerationResult.Success(data);
        }

        private bool TryGenerate(out byte[] data)
        {
            data = null;

            if (!UmsFileBuilder.IsSupportedVersion(_labelVersion))
            {
                return false;
            }

            IUserLabelLanguage[] languages = _configuration.ActivatedLanguages;
            IUserLabelMnemonic[] mnemonics = _configuration.Mnemonics;
            IUserLabelTranslation[] translations = _configuration.Translations;
            if (languages == null || mnemonics == null || translations == null)
            {
                return false;
            }

            if (languages.Length > byte.MaxValue || mnemonics.Length > ushort.MaxValue)
            {
                return false;
            }

            byte[][] languageCodes = EncodeLanguageCodes(languages);
            if (languageCodes == null)
            {
                return false;
            }

            List<MnemonicEntry> entries = CreateSortedEntries(mnemonics);
            if (entries == null)
            {
                return false;
            }

            // The first translation of a mnemonic value holds its texts, as in the configuration.
            var translationsByMnemonic = new Dictionary<string, IUserLabelTranslation>(StringComparer.Ordinal);
            foreach (IUserLabelTranslation translation in translations)
            {
                if (translation == null || translation.Mnemonic == null || translation.Mnemonic.Value == null)
                {
                    return false;
                }

                if (!translationsByMnemonic.ContainsKey(translation.Mnemonic.Value))
                {
                    translationsByMnemonic.Add(translation.Mnemonic.Value, translation);
                }
            }

            // texts[language][mnemonic], in the sorted mnemonic order
            var texts = new byte[languages.Length][][];
            for (int languageIndex = 0; languageIndex < languages.Length; languageIndex++)
            {
                texts[languageIndex] = new byte[entries.Count][];
                for (int entryIndex = 0; entryIndex < entries.Count; entryIndex++)
                {
                    IUserLabelTranslation translation;
                    translationsByMnemonic.TryGetValue(entries[entryIndex].Value, out translation);
                    string text = translation == null ? null : translation[languages[languageIndex].Code];
                    byte[] encodedText = EncodeText(text ?? string.Empty);
                    if (encodedText == null)
                    {
                        return false;
                    }

                    texts[languageIndex][entryIndex] = encodedText;
                }
            }

            int languageCount = languages.Length;
            int mnemonicCount = entries.Count;
            int nameTableOffset = FixedHeaderLength + (languageCount * LanguageEntryLength);
            int firstTextTableOffset = nameTableOffset + (2 * mnemonicCount);
            int poolOffset = firstTextTableOffset + (languageCount * 2 * mnemonicCount);

            // Checked before any offset is written, so that every offset fits in 16 bits.
            long poolLength = 0;
            foreach (MnemonicEntry entry in entries)
            {
                poolLength += entry.EncodedName.Length;
            }

            foreach (byte[][] languageTexts in texts)
            {
                foreach (byte[] text in languageTexts)
                {
                    poolLength += text.Length;
                }
            }

            if (poolOffset + poolLength > UmsFileBuilder.MaxFileSize)
            {
                return false;
            }

            var builder = new UmsFileBuilder();
            builder.WriteByte(0);
            builder.WriteUInt16(0); // file size, written by TryComplete
            builder.WriteByte((byte)languageCount);
            builder.WriteUInt16(mnemonicCount);
            builder.WriteUInt16(nameTableOffset);

            for (int languageIndex = 0; languageIndex < languageCount; languageIndex++)
            {
                builder.WriteBytes(languageCodes[languageIndex]);
                builder.WriteUInt16(firstTextTableOffset + (languageIndex * 2 * mnemonicCount));
            }

            int stringOffset = poolOffset;
            foreach (MnemonicEntry entry in entries)
            {
                builder.WriteUInt16(stringOffset);
                stringOffset += entry.EncodedName.Length;
            }

            foreach (byte[][] languageTexts in texts)
            {
                foreach (byte[] text in languageTexts)
                {
                    builder.WriteUInt16(stringOffset);
                    stringOffset += text.Length;
                }
            }

            foreach (MnemonicEntry entry in entries)
            {
                builder.WriteBytes(entry.EncodedName);
            }

            foreach (byte[][] languageTexts in texts)
            {
                foreach (byte[] text in languageTexts)
                {
                    builder.WriteBytes(text);
                }
            }

            return builder.TryComplete(FileTypeTag, _labelVersion, out data);
        }

        /// <summary>
        /// Encodes the 2-byte ISO code of each language.
        /// </summary>
        /// <returns>The codes, or null when a language is null, repeated or has no valid code.</returns>
        private static byte[][] EncodeLanguageCodes(IUserLabelLanguage[] languages)
        {
            var codes = new byte[languages.Length][];
            var seenCodes = new HashSet<UserLabelLanguageCode>();
            for (int i = 0; i < languages.Length; i++)
            {
                if (languages[i] == null || !seenCodes.Add(languages[i].Code))
                {
                    return null;
                }

                string isoCode = languages[i].Code.GetStringValue();
                if (isoCode == null || isoCode.Length != 2 || isoCode[0] < 0x21 || isoCode[0] > 0x7E || isoCode[1] < 0x21 || isoCode[1] > 0x7E)
                {
                    return null;
                }

                codes[i] = new byte[] { (byte)isoCode[0], (byte)isoCode[1] };
            }

            return codes;
        }

        /// <summary>
        /// Encodes the mnemonic names and sorts them by their bytes.
        /// </summary>
        /// <returns>The entries, or null when a mnemonic cannot be encoded or is repeated.</returns>
        private static List<MnemonicEntry> CreateSortedEntries(IUserLabelMnemonic[] mnemonics)
        {
            var entries = new List<MnemonicEntry>(mnemonics.Length);
            var seenValues = new HashSet<string>(StringComparer.Ordinal);
            foreach (IUserLabelMnemonic mnemonic in mnemonics)
            {
                if (mnemonic == null || mnemonic.Value == null || !seenValues.Add(mnemonic.Value))
                {
                    return null;
                }

                byte[] encodedName = EncodeMnemonic(mnemonic.Value);
                if (encodedName == null)
                {
                    return null;
                }

                entries.Add(new MnemonicEntry(mnemonic.Value, encodedName));
            }

            // Encoding is one byte per character and round-trips, so distinct values have
            // distinct bytes and the order is total.
            entries.Sort((left, right) => CompareBytes(left.EncodedName, right.EncodedName));
            return entries;
        }

        /// <summary>
        /// Encodes a mnemonic name in code page 1252, NUL-terminated and padded to an even length.
        /// </summary>
        /// <returns>The bytes, or null when the value has a NUL or a character outside 1252.</returns>
        private static byte[] EncodeMnemonic(string value)
        {
            if (value.IndexOf('\0') >= 0)
            {
                return null;
            }

            byte[] bytes = MnemonicEncoding.GetBytes(value);

            // A character outside the code page comes back as '?' or a best-fit look-alike.
            if (!string.Equals(MnemonicEncoding.GetString(bytes), value, StringComparison.Ordinal))
            {
                return null;
            }

            int length = bytes.Length + 1;
            if (length % 2 != 0)
            {
                length++;
            }

            byte[] encoded = new byte[length];
            Buffer.BlockCopy(bytes, 0, encoded, 0, bytes.Length);
            return encoded;
        }

        /// <summary>
        /// Encodes a text in UTF-16 big-endian followed by 0x0000.
        /// </summary>
        /// <returns>The bytes, or null when the text has a NUL or a surrogate.</returns>
        private static byte[] EncodeText(string text)
        {
            byte[] encoded = new byte[(text.Length + 1) * 2];
            for (int i = 0; i < text.Length; i++)
            {
                char character = text[i];
                if (character == '\0' || char.IsSurrogate(character))
                {
                    return null;
                }

                encoded[2 * i] = (byte)(character >> 8);
                encoded[(2 * i) + 1] = (byte)(character & 0xFF);
            }

            return encoded;
        }

        private static int CompareBytes(byte[] left, byte[] right)
        {
            int length = Math.Min(left.Length, right.Length);
            for (int i = 0; i < length; i++)
            {
                if (left[i] != right[i])
                {
                    return left[i].CompareTo(right[i]);
                }
            }

            return left.Length.CompareTo(right.Length);
        }

        /// <summary>
        /// A mnemonic value with its encoded name.
        /// </summary>
        private sealed class MnemonicEntry
        {
            internal MnemonicEntry(string value, byte[] encodedName)
            {
                Value = value;
                EncodedName = encodedName;
            }

            internal string Value { get; private set; }

            internal byte[] EncodedName { get; private set; }
        }
    }
}
