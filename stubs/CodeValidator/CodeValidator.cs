// Stand-in for the licence code validator. No code can be checked here, so every serial number and
// authentication code is refused: ProductCode 0 names no product and ReturnCode 1 marks the code invalid.
using System;

namespace CodeValidator
{
    public class ShortCodeDetails
    {
        public int ProductCode { get; set; }
    }

    public class FullCodeDetails
    {
        public int ReturnCode { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int ExpiryPeriod { get; set; }
        public int ProductCode { get; set; }
    }

    public static class Validator
    {
        public static ShortCodeDetails ValidateSerialCode(string serial)
        {
            return new ShortCodeDetails();
        }

        public static FullCodeDetails ValidateCode(byte[] domain, byte[] machine, byte[] code)
        {
            return new FullCodeDetails { ReturnCode = 1 };
        }

        public static FullCodeDetails ValidateCodeV6(byte[] domain, byte[] machine, byte[] code)
        {
            return new FullCodeDetails { ReturnCode = 1 };
        }
    }
}
