namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle {
            /// <summary>
            /// Google Play public-key material, scrambled the same way as the Apple holders.
            /// </summary>
            private static byte[] data = System.Convert.FromBase64String("P4msCCc8M2ADF9dfmXseXGIMzXkYvoGHaF9kK+y1T8uf6B82cQOKCrb+A7DxdDJP2V01g3pvoLfdndA4y9w7ehBfryGJp+sq6ETc9Q8z93/oz3fir12z6SZgGpVMHP/endWcb/VHxOf1yMPM70ONQzLIxMTEwMXGSbYZp6V3dmj9YpfApcMKdQl99fDjCAJydDfWGG5tEFT4UTYaeRIlHxBKthqnbASTL0BXlykPaUuBkQhP+d5QD3DpSYvE6BIVUVcYiFPYkzSvwSqHUTqrVTdHvs/0ShnPHxAYY0fEysX1R8TPx0fExMUHrnuSCcHPUUzwS4b+XlcBQUIcJBq7H35875kvEQzemutr+CDfNu6hLuzUVjubugjg3Mrg9dQm6sfGxMXE");
        /// <summary>
        /// Paired with this data and key; all three change together.
        /// </summary>
        private static int[] order = { 13,4,7,6,11,13,9,7,12,12,10,11,13,13,14 };
        private static int key = 197;

        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Null is returned only when IsPopulated is false.
        /// </summary>
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
