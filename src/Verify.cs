/*
 * Recovers licensee details from an embedded byte table and exposes them through the static
 * Licensee field. CheckSignature copies 200 bytes of the table into the shared Info buffer and
 * decodes them in place with two rounds of smear, unsort and XOR. A 32-bit marker in the decoded
 * bytes then decides between reading fixed-width text fields and filling in evaluation defaults.
 * WebURL reads Licensee, so CheckSignature must run first.
 */
using System;
using System.Text;

namespace Stencil
{
    /// <summary>
    /// Because this is a struct held in a static field, Verify's code assigns its fields directly
    /// in place.
    /// </summary>
    struct LicenseeInfo
    {
        public bool IsFullVersion;
        public bool ShowMessage;
        public string Name, Email, TxnParm, Address;
    }

    static class Verify
    {
        static byte[ ]
            cpydis = {161,63,193,67,102,46,8,85,194,101,63,110,178,189,75,94,237,146,237,64,39,106,33,
        251,229,219,5,122,100,117,4,109,148,112,93,39,140,207,96,204,20,250,209,237,109,93,9,21,79,185,
        21,27,54,69,38,48,161,79,194,131,118,46,8,85,185,99,54,25,178,231,225,149,40,114,24,96,68,54,
        193,20,3,91,179,98,170,21,72,113,163,66,137,142,231,42,18,56,58,132,115,231,96,80,190,33,119,
        194,198,134,151,161,64,159,147,110,122,187,254,32,138,82,12,37,154,151,223,200,48,165,102,46,
        88,217,2,149,172,224,96,241,165,141,0,218,101,88,86,103,17,250,122,125,88,3,88,86,103,17,250,
        122,125,88,3,91,179,98,170,21,72,113,83,92,0,23,150,251,177,11,117,243,37,15,8,182,246,64,161,
        79,194,131,3,91,179,98,0,218,101,88,140,207,96,204,243,21,168,119,172,204,175,213};

        static byte[ ] Info;

        /// <summary>
        /// Walks from the second-to-last byte down to the first, swapping byte x with the one at x
        /// + off % (Length - x); for x = 198 in a 200-byte buffer the partner is 198 or 199. Seed
        /// must be non-negative so that off, and the index, stay in range.
        /// </summary>
        static void SelectionUnsort_b(int Seed)
        {
            for (int x = Info.Length - 2; x >= 0; x--)
            {
                int range = Info.Length - x;
                int off = (Seed >> (x & 3)) + Seed / (x + 1) % (1000 - x);
                int index = x + off % range;
                byte swap = Info[x];
                Info[x] = Info[index];
                Info[index] = swap;
            }
        }

        static void XorData(UInt32 Seed)
        {
            for (int x = 0; x < Info.Length; x++)
            {
                // The byte cast applies to x before % 21, and only the low eight bits of the key
                // sum survive the final byte cast.
                Info[x] = (byte)(Info[x] ^ (UInt32)(Seed + x * 7 + (Seed >> ((byte)x % 21))));
            }
        }

        static void DataSmear_b()
        {
            // For each position in the data, combine it with the values of its neighbours.
            // Do it backwards so the values aren't destroyed afterwards.
            for (int x = Info.Length - 2; x > 0; x--)
            {
                // The first and last bytes are never changed, and byte arithmetic wraps modulo
                // 256.
                Info[x] = (byte)(Info[x] - (Info[x - 1] * 3) + (Info[x + 1] * 23));
            }

        }
        /// <summary>
        /// Each step consumes the previous step's output, so the order and seeds must stay as
        /// written.
        /// </summary>
        static void DoDecoding()
        {
            DataSmear_b();
            SelectionUnsort_b(0x2476A122);
            XorData(0x112213FD);

            DataSmear_b();
            SelectionUnsort_b(0x6830A566);
            XorData(0x6F24D152);
        }

        static string ExtractStringFromByteArray(byte[ ] ByteArray, int start, int length)
        {
            // The zero-filled 100-byte buffer caps length at 100, and text with no NUL ends at
            // length; for example, bytes 'A', 'B', 0 give "AB".
            byte[ ] b = new byte[100];
            Array.Copy(ByteArray, start, b, 0, length);
            string result = Encoding.ASCII.GetString(b);
            int index = result.IndexOf('\0');
            if (index >= 0)
            {
                result = result.Substring(0, index);
            }
            return result;
        }

        public static void CheckSignature()
        {
            Info = new byte[200];
            Array.Copy(cpydis, 8, Info, 0, 200);
            DoDecoding();
            // Layout after decoding: name 0–49, email 50–99, marker 100–103, address 104–167,
            // transaction parameter 168–199.
            int FileMarker = BitConverter.ToInt32(Info, 100);

            if (FileMarker != 1307517970)
            {
                Licensee.Name = "Eval copy";
                Licensee.Email = "support@vendor.example";
                Licensee.IsFullVersion = false;
                Licensee.TxnParm = "tx=eval";
                Licensee.Address = "";
                Licensee.ShowMessage = true;
            }
            else
            {
                Licensee.Name = ExtractStringFromByteArray(Info, 0, 50);
                Licensee.Email = ExtractStringFromByteArray(Info, 50, 50);
                Licensee.Address = ExtractStringFromByteArray(Info, 104, 64);
                Licensee.TxnParm = ExtractStringFromByteArray(Info, 168, 32);
                Licensee.IsFullVersion = true;
                Licensee.ShowMessage = false;
            }
        }

        public static void WebURL()
        {
            // If CheckSignature has not run, IsFullVersion still holds its default false, so the
            // purchase page opens.
            if (Licensee.IsFullVersion)
            {
                System.Diagnostics.Process.Start("http://vendor.example/shop/upgrade.cgi?" + Licensee.TxnParm
                    + "&product=stp&ver=1.0.4&hash=7fccb0c");
            }
            else
            {
                System.Diagnostics.Process.Start("http://vendor.example/stencil/buy.html");
            }
        }

        public static LicenseeInfo Licensee;
    }
}
