namespace UnityEngine.Purchasing.Security {
    public class AppleStoreKitTestTangle {
            private static byte[] data = System.Convert.FromBase64String("lFxgbdw03S8nRRYirfrO7JiQ317H/fH/3PH28vLw9PTH+vH+3XG/cesY/n+Pkjl2BXqFEPDtmdHlAMVG9gjz8/T19XPH4fH0ourS9vYI8/scQLd2ynDKh6YmM6p6UiuIna/tKfv/pIOYhZK8noPG/Mf+8fSi8/Hkxu1md05IEvs8y0z5s5XRDfPeQb44j1uqTcmop9yr3nsqNSDd4CjVQ79xAPr2/vbh/6SDmIWSvJ6Dx3X2x6jG5sf48fSi8/T7/6SDmIWSvJ4A+vb2/PL39HX29vdF9xfLBh8elfpMz2ec8TML+hJipzpmP03SA68+N7DfvBytNtz+odtSXf70jMXGKx/dcb9xAPr29vzy98eoxubH+PH0ojiTy5p3rsR7PcHx3ebser45/wiRM178RDiV+AxDSwAsc6nfHLD6BhokgecFB54bOpVuhg6XfXO/zzNKfEo3Ieq3aaBOz2eAgaUlX7yHmU+QexaGLL2yBNruYfShdlGzGYKArKRyj785NzLl5p34+1nY8j2YjZOI18d19IPHdfWrV/T19vX19vbH+vH+6uT29gjz8sf09vYIx/nx9KLq+Pakg5iFkryeg8fp4PrFx8fDx8bGwDUMEajlNvX09vf2VMzHzsf48fSi8/T7/6SDmIWSvJ6DxubH+PH0ovP8zrs8uJk3RKhAYk1OX6q9g1wYmLZSif56TcrKOoegLxoYIi2AP2TzwsXEwq3g+sPHx8TFwMbAwsXEwq31oqTG4Mfi8f7dcb9xAPr2/vbh/9XH+vH+3XG/cQD69vb28vf0dfb4g8bmx/jx9KLz/fv/pIOYhZK8noP9+/+kg5iFkryeg8bmx/jx9KLz/JDSTlybxJJaLzVtj7/4Hjs20PoxEJgX7BH6nzrSmTSB/wK9/FmNg8sgE49fWF+aUDYtn9qROzje/KfbFPfHdfb99XX29vcsiGfL24T4LGDRxubH+PH0ovP8+/+kg5iFkryeg8aXgcClGwhb7qr74th9+AJ+PyDc6tuCEbtG5SQKFOip+opPryBXixOI5XQhcI+abkqpRP0XbzkBHTR5mp68ZEz9D1bWyT+WLtM/qeiCyS1kLPzH/vH0ovPx5PWipMbgx+Lx/t1xbgxEfaJoGOrfT6jdJoRowrDATLF8WwJoR/7PVJmMPNGn/e0WfiaFgekb3GbyUMq4");
        private static int[] order = { 40,30,22,29,42,42,16,25,12,12,31,23,37,30,36,18,34,32,24,38,40,28,34,27,34,40,28,40,42,30,37,37,35,35,42,36,37,43,39,41,42,42,43,43,44 };
        private static int key = 247;

        /// <summary>
        /// Initialized to true and readonly, so the null return in Data is not taken as the code
        /// stands.
        /// </summary>
        public static readonly bool IsPopulated = true;

        public static byte[] Data() {
        	// Callers must still handle a null result if IsPopulated is ever initialized to false.
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
