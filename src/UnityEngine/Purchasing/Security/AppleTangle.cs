namespace UnityEngine.Purchasing.Security {
    public class AppleTangle {
            /// <summary>
            /// Same scheme as the StoreKit test holder, but this payload is the App Store
            /// certificate used when validating live Apple receipts.
            /// </summary>
            private static byte[] data = System.Convert.FromBase64String("ytzI6u+56Of/8a2cnICJzK+JnpjZ3t3Y3N/atvvh39nc3tzV3t3Y3Np1oMGUWwFgdzAfm3cemj6b3KMtgojMj4OCiIWYhYOCn8yDisyZn4m+iYCFjYKPicyDgsyYhIWfzI+JnqU0mnPf+IlNm3glwe7v7eztT27ti2PkWMwbJ0DAzIOcWtPt3GBbryPGaqRqG+Ht7enp7NyO3efc5ervuZ6Nj5iFj4nMn5iNmImBiYKYn8Lc82lvafd10avbHkV3rGLAOF18/jRSGJ93Aj6I4yeVo9g0TtIVlBOHJG7t7OrlxmqkahuPiOnt3G0e3MbqLI/fmxvW68C6BzbjzeI2Vp/1o1mbm8KNnJyAicKPg4HDjZycgImPjYWKhY+NmIWDgsytmZiEg56FmJXd3P3q77no5v/mrZycgInMpYKPwt1s+Mc8hat4muUSGIdhwqxKG6uhk5XMjZ+fmYGJn8yNj4+JnJiNgo+JJfWeGbHiOZOzdx7J71a5Y6Gx4R1Z1kEY4+LsfuddzfrCmDnQ4TeO+l3ctAC26N5ghF9j8TKJnxOLsolQzIOKzJiEicyYhImCzI2cnICFj42Aicylgo/C3crcyOrvuejn//GtnJiFioWPjZiJzI6VzI2ClcycjZ6YRDCSztkmyTk14zqHOE7Iz/0bTUDq77nx4uj66PjHPIWreJrlEhiHYeSy3G7t/ervufHM6G7t5Nxu7ejc0cqLzGbfhhvhbiMyB0/DFb+Gt4iW3G7tmtzi6u+58ePt7RPo6O/u7Wf1ZTIVp4AZ60fO3O4E9NIUvOU/W/dRf67I/sYr4/FaoXCyjySnbPv63Pjq77no7//hrZycgInMvoODmN/attyO3efc5ervuejq/+65v93/qZLzoIe8eq1lKJiO5/xvrWvfZm2YhIOehZiV3frc+Orvuejv/+GtnMgOBz1bnDPjqQ3LJh2BlAELWfv74erlxmqkahvh7e3p6ezvbu3t7LDMr63cbu3O3OHq5cZqpGob4e3t7TXaky1ruTVLdVXerhc0OZ1ykk2+nICJzK+JnpiFioWPjZiFg4LMrZnMjYKIzI+JnpiFioWPjZiFg4LMnJOtRHQVPSaKcMiH/TxPVwj3xi/znICJzL6Dg5jMr63c8vvh3Nrc2N7kx+rt6enr7u368oSYmJyf1sPDm46AicyfmI2CiI2eiMyYiZ6Bn8yN3G7oV9xu709M7+7t7u7t7tzh6uXrAJHVb2e/zD/UKF1TdqPmhxPHEEdPnX6rv7ktQ8OtXxQXD5whCk+giNnP+af5tfFfeBsacHIjvFYttLzAzI+JnpiFioWPjZiJzJyDgIWPleNx0R/HpcT2JBIiWVXiNbLwOifR83038qu8B+kBspVowQfaTruguQDCrEobq6GT5LLc8+rvufHP6PTc+mOfbYwq97flw35eFKikHIzUcvkZeXKW4EirZ7c4+tvfJyjjoSL4hT3D3G0v6uTH6u3p6evu7txtWvZtX+rc4+rvufH/7e0T6Onc7+3tE9zx6ezvbu3j7Nxu7ebubu3t7Ah9ReXo6v/uub/d/9z96u+56Ob/5q2cnLVL6eWQ+6y6/fKYP1tnz9erTzmDvEZmOTYIEDzl69tcmZnN");
        /// <summary>
        /// Tied to this data and key; mixing values from another holder yields unusable bytes
        /// rather than an error here.
        /// </summary>
        private static int[] order = { 10,7,48,43,38,27,21,7,46,49,50,34,57,36,34,49,32,40,19,23,26,41,43,39,54,30,33,56,28,32,59,57,46,59,56,53,47,47,58,58,45,45,45,53,45,50,51,54,59,50,53,53,57,55,58,58,58,58,59,59,60 };
        private static int key = 236;

        public static readonly bool IsPopulated = true;

        /// <summary>
        /// Returns null only when IsPopulated is false; otherwise the restored certificate bytes.
        /// </summary>
        public static byte[] Data() {
        	if (IsPopulated == false)
        		return null;
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
