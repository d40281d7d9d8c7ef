/*
 * A generic response envelope with a code, a status, a success flag and a message, plus nested
 * types for error payloads. Those nested types are only declared here. No property of the outer
 * model holds them, so callers name them in full, for example ResponseModel<T>.Error.Details.
 * Error pairs a status with a Detail of the outer T, and Details is one wide flat item record.
 */
using System.Collections.Generic;

namespace Norlerix.Models
{
    /// <summary>
    /// Success is the one boolean to branch on. Code and Status stay free strings, and no values
    /// for them are fixed here.
    /// </summary>
    public class ResponseModel<T>
    {
        public string Code { get; set; }
        public string Status { get; set; }
        public bool Success { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Error is nested in the generic class, so each closed ResponseModel&lt;T&gt; gets its own
        /// Error type, and its Detail is typed with that same T.
        /// </summary>
        public class Error
        {
            /// <summary>
            /// Prices, order and several IDs such as CatID are strings here. ID, ParentID, ChildID,
            /// MenuType and ProductID are ints.
            /// </summary>
            public class Details
            {

                public int ID { get; set; }
                public int ParentID { get; set; }
                public int ChildID { get; set; }
                public string Type { get; set; }
                public int MenuType { get; set; }
                public string Name { get; set; }
                public string Order { get; set; }
                public string Code { get; set; }
                public string List { get; set; }
                public string Price { get; set; }
                public string StatusDesc { get; set; }
                public string StatusDescEn { get; set; }
                /// <summary>
                /// Defaults to the text "false", not a bool, so it reads "false" until a payload
                /// supplies something else.
                /// </summary>
                public string StatusDescRtl { get; set; } = "false";
                public string Status { get; set; }
                public bool IsPlayable { get; set; }
                public string Description { get; set; }
                public string DescriptionEn { get; set; }
                /// <summary>
                /// Effects holds a list and EffectsAsString a separate string, and nothing here
                /// keeps the two in step.
                /// </summary>
                public List<string> Effects { get; set; }
                public string EffectsAsString { get; set; }

                public string EffectsLanguage { get; set; }

                public string StartPrice { get; set; }
                public string EndPrice { get; set; }

                public int ProductID { get; set; }

                public string EffectsColor { get; set; }

                public string StatusColor { get; set; }

                public string Bonus { get; set; }

                public string ProductBonus { get; set; }

                public string SpecialPrice { get; set; }

                public string FreeIcon { get; set; }

                public string VoucherIcon { get; set; }

                public string CatID { get; set; }

                public string TLU_CTLG_ID { get; set; }

                public string NoBonus { get; set; }

                public string NotesEn { get; set; }

                public string NotesAr { get; set; }

                public string BNR_NO { get; set; }

                public string HSBN_NO { get; set; }

                public string TGR_NET_URL { get; set; }
                public string Thumbnail { get; set; }
               


            }

            public string Status { get; set; }

            public T Detail { get; set; }
        }

        /// <summary>
        /// Inherits the top-level fields. Its status, message and version code exist only as the
        /// nested type Errors.VersionDetail.
        /// </summary>
        public class VersionErrorResponse<T> : ResponseModel<T>
        {
            public class Errors
            {
                public class VersionDetail
                {
                    public string Status { get; set; }
                    public string Message { get; set; }
                    public string VersionCode { get; set; }
                }
            }
        }
    }
}
