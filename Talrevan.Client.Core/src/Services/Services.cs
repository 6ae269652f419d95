using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Talrevan.Client.Core.Services
{
    public class MessageService : AbstractService
    {
        public bool AskQuestion(string question)
        {
            // Only the Yes button gives true; closing the box counts as No.
            return MessageBox.Show(question, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public void ShowInformation(string message)
        {
            MessageBox.Show(message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// Icons and bitmaps by resource key. The program's images are missing, so every key gives a blank
    /// (transparent) image, sized after the key's "Icons.WxH." part (16 by default).
    /// </summary>
    public class ResourceService : AbstractService
    {
        private readonly Hashtable icons = new Hashtable();

        private static int SizeOf(string name)
        {
            // Takes the width from the key, so "Icons.32x32.Open" gives 32 and a null key or one
            // with no size gives 16. The height part is matched but ignored.
            Match m = Regex.Match(name ?? String.Empty, @"\.(\d+)x\d+\.");
            return m.Success ? int.Parse(m.Groups[1].Value) : 16;
        }

        public Icon GetIcon(string name)
        {
            // Icons are cached per key and shared by every caller, so callers must not dispose
            // them. A null key shares its entry with the empty key.
            Icon icon = (Icon)icons[name ?? String.Empty];
            if (icon == null)
            {
                int size = SizeOf(name);
                // Each mask row holds 1 bit per pixel, padded to 4 bytes. For size 16: mask =
                // (16+31)/32*4*16 = 64 bytes, pixels = 16*16*4 = 1024 bytes.
                int mask = (size + 31) / 32 * 4 * size, pixels = size * size * 4;
                MemoryStream stream = new MemoryStream();
                BinaryWriter w = new BinaryWriter(stream);
                w.Write((short)0); w.Write((short)1); w.Write((short)1);
                w.Write((byte)size); w.Write((byte)size); w.Write((byte)0); w.Write((byte)0);
                w.Write((short)1); w.Write((short)32); w.Write(40 + pixels + mask); w.Write(22);
                w.Write(40); w.Write(size); w.Write(size * 2); w.Write((short)1); w.Write((short)32);
                w.Write(0); w.Write(pixels + mask); w.Write(0); w.Write(0); w.Write(0); w.Write(0);
                w.Write(new byte[pixels]);
                // Every mask bit is set, which together with the all-zero pixels gives the blank
                // image.
                for (int i = 0; i < mask; i++)
                    w.Write((byte)0xFF);
                // The writer left the stream at its end, and Icon reads from the current position.
                stream.Position = 0;
                icon = new Icon(stream);
                icons[name ?? String.Empty] = icon;
            }
            return icon;
        }

        public Bitmap GetBitmap(string name)
        {
            // Bitmaps are not cached; every call returns a new one, which the caller owns and
            // disposes.
            int size = SizeOf(name);
            return new Bitmap(size, size);
        }
    }

    /// <summary>
    /// Replaces ${key} in a string with the application setting of that key; unknown keys stay.
    /// </summary>
    public class StringParserService : AbstractService
    {
        public string Parse(string input)
        {
            if (input == null)
                return null;
            // "${Title}" becomes the AppSettings value of Title. A key cannot contain "}", and a
            // null input returns null.
            return Regex.Replace(input, @"\$\{([^}]+)\}", delegate(Match m)
            {
                string value = ConfigurationManager.AppSettings[m.Groups[1].Value];
                return value ?? m.Value;
            });
        }
    }

    public class FileUtilityService : AbstractService
    {
        public bool TestFileExists(string filename)
        {
            return File.Exists(filename);
        }
    }
}
