/*
 * Holds one named measurement row whose X position and value are strings that can change after
 * construction, while the name is fixed at creation.
 */
namespace Melnotro.SimData.DocumentViews.Model {
    using Melnotro.Dxp.Classes.Wpf;
    using Melnotro.Controls.Wpf;
    using Common;

    internal class Measurement : NotifyPropertyChangedBase {
        public Measurement(string name) {
            this.Name = name;
        }

        public Measurement(string name, string x) {
            this.Name = name;
            this.X = x;
        }

        /// <summary>
        /// The Clipboard attributes give Name position 0 under the label "Measurement", X position
        /// 1, and Value position 2 under the label "Y".
        /// </summary>
        [Clipboard("Measurement", 0)]
        public string Name { get; }

        /// <summary>
        /// X and Value are virtual so that subclasses can attach different Clipboard attributes.
        /// </summary>
        [Clipboard(1)]
        public virtual string X {
            get {
                return this.x;
            }

            set {
                Set(ref this.x, value);
            }
        }

        [Clipboard("Y", 2)]
        public virtual string Value {
            get {
                return this.val;
            }

            set {
                Set(ref this.val, value);
            }
        }

        private string x;
        private string val;
    }
}
