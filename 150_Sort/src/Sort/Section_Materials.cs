/*
 * Merges and orders material rows. Rows with an empty "Количество" go through Constants.cxlop and
 * have that column cleared. Rows with a quantity are merged by equal "Fitted" and "Наименование",
 * and their quantities are summed. The sum, with the unit held in "Примечание", is then rescaled
 * to a fitting SI prefix by a MaterialConvert subclass. Both sets end in one list sorted by name,
 * then Fitted, and the merged rows are the caller's own arrays changed in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ConstantSpace;
using Comparers;
namespace Sort
{
    class MaterialsSort : Sort.ISort
    {
        /// <summary>
        /// The result list: sort sets it before cxlop_kol_vo appends to it, so that call order is
        /// required.
        /// </summary>
        List<String[]> elements;
        List<String[]> without_kolvo;
        List<String[]> with_kolvo;

        /// <summary>
        /// Each pass takes the first remaining row, gathers every row with the same Fitted and
        /// name, and sums their quantities. It writes the total and the converted unit into that
        /// first row and adds it to elements. Removing the whole group on each pass makes the loop
        /// end.
        /// </summary>
        private void cxlop_kol_vo()
        {
            List<String[]> temp_elements = new List<String[]>();
            while (with_kolvo.Count > 0)
            {
                double sum = 0;
                // with_kolvo[0] matches itself, so it is also temp_elements[0], and the unit
                // converted through that slot lands in the row that is kept.
                String[] temp_item = with_kolvo[0];
                temp_elements=
                    with_kolvo.FindAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes,"Fitted")].Equals(temp_item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted")])
                                                         &
                                             x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")].Equals(temp_item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")])
                                  );
                
                for (int j = 0; j < temp_elements.Count; j++)
                {
                    // A quantity that does not start with a number adds 0 through
                    // StringDoubleValue.
                    sum += new StringDoubleValue(temp_elements[j][Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Количество")]).Value;
                }
               // The array slot is passed by ref, so Converting rewrites the row's "Примечание"
               // directly. Example: rows of 500 and 700 with "мм" sum to 1200, which becomes 1.2
               // with unit "м".
               Converting(ref sum,ref temp_elements[0][Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Примечание")]);                
                with_kolvo.RemoveAll(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted")].Equals(temp_item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted")])
                                             & 
                                         x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")].Equals(
                                            temp_item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование")]));
                // The sum is stored with a comma as decimal separator whatever the current
                // culture, for example "1,2".
                temp_item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Количество")] = sum.ToString().Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator,",");
                elements.Add(temp_item);
            }
        }



        /// <summary>
        /// Picks a converter by the exact unit text. Any other unit, including an empty one, leaves
        /// the value and unit unchanged.
        /// </summary>
        private void Converting(ref double value,ref String ed_izm)
        {
            MaterialConvert converter=null;

           
            switch(ed_izm)
            {
                case "кг":
                case "г":
                    {
                        converter = new MaterialConvertMass(value,ed_izm);
                        break;
                    }
                case "м3":
                case "л":
                    {
                        converter = new MaterialConvertVolume(value,ed_izm);
                        break;
                    }
                case "м2":
                    {
                        converter = new MaterialConvertArea(value, ed_izm);
                        break;
                    }
                case "м":
                case "мм":
                case "см":
                    {
                        converter = new MaterialConvertLongitude(value,ed_izm);
                        break;
                    }

            }
            if (converter != null)
            {
                value = converter.Mantissa;
               
                // The chosen prefix plus the base unit, with the power appended for area and
                // volume, such as "м3".
                ed_izm = converter.PristavkaSI + converter.EdIzm;
            }
        }
        

        List<string[]> ISort.sort(List<string[]> elements)
        {
            // The split tests for exactly empty text, so a quantity of only spaces counts as
            // having a quantity.
            with_kolvo = elements.FindAll(item => (!item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Количество")].Equals("")));
            without_kolvo = elements.FindAll(item => (item[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Количество")].Equals("")));
            this.elements = Constants.cxlop(without_kolvo);
            this.elements.ForEach(x => x[Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Количество")] = "");

            cxlop_kol_vo();
            int[] params_sort = { Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Наименование"), Array.IndexOf(ConstantSpace.XMLConstants.tags_attributes, "Fitted") };
            SortArray comparer = new SortArray(params_sort);
            this.elements.Sort(comparer);
            return this.elements;
        }
    }

    /// <summary>
    /// Rescales a quantity given with a prefixed unit. The constructor first runs the subclass's
    /// Initialization, which sets the prefix table, the base unit and the power (2 for area, 3 for
    /// volume). Action then converts to the base unit, takes the decimal order of magnitude and
    /// picks a prefix from the table. Mantissa is the value expressed in that prefix.
    /// </summary>
    abstract class MaterialConvert
    {
        /// <summary>
        /// Stays empty, with actual_stepen at 0, when no table entry qualifies, so Mantissa equals
        /// the base-unit value. A zero value always ends this way because Log10(0) is negative
        /// infinity.
        /// </summary>
        private String actual_si_pristavka = String.Empty;
        protected String[,] si = {
                                {"д", "-1"},
                                {"с", "-2"}, 
                                {"м", "-3"}, 
                                {"мк", "-6"}, 
                                {"н", "-9"}, 
                                {"п", "-12"}, 
                                {"ф", "-15"}, 
                                {"а", "-18"}, 
                                {"з", "-21"}, 
                                {"и", "-24"},
                                {"","0"},
                                {"да","1"},
                                {"г","2"},
                                {"к","3"},
                                {"М", "6"},
                                {"Г","9"},
                                {"Т","12"},
                                {"П","15"},
                                {"Э","18"},
                                {"З","21"},
                                {"И","24"}
                            };
        private double value;
        protected String ed_izm;
        protected String with_ed_izm;        
        /// <summary>
        /// Power of the unit. Each prefix power is multiplied by it, since a cubic decimetre is
        /// 10^-3 of a cubic metre, not 10^-1.
        /// </summary>
        protected int exponent=1;
        private double abs_value;
        private double stepen;
        private double actual_stepen;
        private double mantissa;
        protected abstract void Initialization();
        public String EdIzm
        {
            get { return exponent > 1 ? ed_izm + exponent : ed_izm; }
        }
        public double Mantissa
        {
            get { return mantissa; }
        }
        public String PristavkaSI
        {
            get { return actual_si_pristavka; }
        }

        public double AbsValue
        {
            get { return abs_value; }
        }
        public MaterialConvert(double value, String pristavka_with_ed_izm)
        {
            this.value = value;
           this.with_ed_izm=pristavka_with_ed_izm;
            
            // The virtual Initialization runs here, inside the base constructor and before Action,
            // so the table, unit and power are in place before any conversion. The derived
            // constructor bodies run only afterwards.
            Initialization();
            Action();
           // Logs each conversion to the console: the input value with its unit, the base-unit
           // value, and the result.
           Console.WriteLine(this.value + with_ed_izm + "\t=\t" + abs_value + ed_izm + "\t=\t" + mantissa + actual_si_pristavka +ed_izm);
        }

        /// <summary>
        /// Finds the power whose prefix joined to the base unit equals the given unit exactly. An
        /// unknown unit gives 0, so the value is treated as already in base units.
        /// </summary>
        private int get_si_stepen(String with_pristavka,String ed_izm)
        {

            for (int i = 0; i < si.GetLength(0); i++)
            {
                if (String.Concat(si[i, 0], ed_izm).Equals(with_pristavka))
                {
                    return Int32.Parse(si[i, 1]);
                }
            }
            return 0;
        }
        
        private void GetAbsValue()
        {
            // Volume example: 2 л arrives as "дм", and its power -1 times 3 gives 2 × 10^-3 =
            // 0.002.
            abs_value = value * Math.Pow(10, get_si_stepen(with_ed_izm,ed_izm)*exponent);
        }
        private void GetStepen()
        {
            // Order of magnitude: 1.2 gives 0, 1500 gives 3, 0.0001 gives -4.
            stepen = Math.Floor(Math.Log10(abs_value));
        }
        private void GetDelta()
        {
            // The starting distance uses the first table entry, unscaled. The loop starts at the
            // second entry, so the first entry is never chosen itself. A later entry is taken when
            // its scaled power is not above stepen and no farther from it than the best so far.
            // For 1500 g the mass table starts at 6, then "" brings it to 3 and "к" to 0, giving
            // 1.5 кг.
            double delta=Math.Abs(stepen - Double.Parse(si[0,1]));
            for (int i = 1; i < si.GetLength(0); i++)
            {
                double next_delta = stepen - Double.Parse(si[i,1])*exponent;
                if ((next_delta <= delta)&(stepen>=Double.Parse(si[i,1])*exponent))
                {
                    delta = next_delta;
                    actual_si_pristavka = si[i, 0];
                    actual_stepen = Double.Parse(si[i, 1]);
                }
            }
        }
        private void GetMantissa()
        {
            // Divides by the chosen scaled power. 2 л stays 0.002 м3, because no volume entry lies
            // within the starting distance of 2 from stepen -3.
            mantissa = abs_value / Math.Pow(10,actual_stepen*exponent);
        }
        private void Action()
        {
            GetAbsValue();
            GetStepen();
            GetDelta();
            GetMantissa();
        }

    }

    class MaterialConvertLongitude : MaterialConvert
    {
        public MaterialConvertLongitude(double value, String pristavka_with_ed_izm)
            : base(value, pristavka_with_ed_izm)
        {

        }
        protected override void Initialization()
        {
            // The length table has no "да" or "г", so a length is never shown with those prefixes.
            si = new string[,]{
                                {"д", "-1"},
                                {"с", "-2"}, 
                                {"м", "-3"}, 
                                {"мк", "-6"}, 
                                {"н", "-9"}, 
                                {"п", "-12"}, 
                                {"ф", "-15"}, 
                                {"а", "-18"}, 
                                {"з", "-21"}, 
                                {"и", "-24"},
                                {"","0"},
                                {"к","3"},
                                {"М", "6"},
                                {"Г","9"},
                                {"Т","12"},
                                {"П","15"},
                                {"Э","18"},
                                {"З","21"},
                                {"И","24"}            
                            };
           // exponent keeps its default of 1.
           ed_izm = "м";
        }
    }
    class MaterialConvertVolume : MaterialConvert
    {
        public MaterialConvertVolume(double value, String pristavka_with_ed_izm)
            : base(value, pristavka_with_ed_izm)
        {

        }
        protected override void Initialization()
        {
            si = new string[,]{
                                {"д", "-1"},
                                {"с", "-2"}, 
                                {"м", "-3"}, 
                                {"мк", "-6"}, 
                                {"н", "-9"}, 
                                {"п", "-12"}, 
                                {"ф", "-15"}, 
                                {"а", "-18"}, 
                                {"з", "-21"}, 
                                {"и", "-24"},
                                {"","0"},
                                {"к","3"},
                                {"М", "6"},
                                {"Г","9"},
                                {"Т","12"},
                                {"П","15"},
                                {"Э","18"},
                                {"З","21"},
                                {"И","24"}            
                            };
           
            // Litres are rewritten as cubic decimetres, and the "3" is then dropped so the prefix
            // lookup compares "дм" against the base "м".
            if (with_ed_izm.Equals("л"))
            {
                with_ed_izm = "дм3";
            }
            with_ed_izm = with_ed_izm.Replace("3", String.Empty);
            ed_izm = "м";
            exponent = 3;
        }
    }
    class MaterialConvertArea : MaterialConvert
    {
        public MaterialConvertArea(double value, String pristavka_with_ed_izm)
            : base(value, pristavka_with_ed_izm)
        {

        }
        protected override void Initialization()
        {
            si = new string[,]{
                                {"д", "-1"},
                                {"с", "-2"}, 
                                {"м", "-3"}, 
                                {"мк", "-6"}, 
                                {"н", "-9"}, 
                                {"п", "-12"}, 
                                {"ф", "-15"}, 
                                {"а", "-18"}, 
                                {"з", "-21"}, 
                                {"и", "-24"},
                                {"","0"},
                                {"к","3"},
                                {"М", "6"},
                                {"Г","9"},
                                {"Т","12"},
                                {"П","15"},
                                {"Э","18"},
                                {"З","21"},
                                {"И","24"}            
                            };

            // "м2" becomes "м" and "см2" becomes "см" before the prefix lookup.
            with_ed_izm = with_ed_izm.Replace("2", String.Empty);
            ed_izm = "м";
            exponent = 2;
        }
    }
    class MaterialConvertMass : MaterialConvert
    {
        public MaterialConvertMass(double value, String pristavka_with_ed_izm)
            : base(value, pristavka_with_ed_izm)
        {

        }
        protected override void Initialization()
        {
            // Mass uses only the prefixes м, мк, none and к with base unit г, so "кг" looks up as
            // power 3.
            si = new string[,]{
                                {"м", "-3"}, 
                                {"мк", "-6"}, 
                                {"","0"},
                                {"к","3"}          
                            };
            ed_izm = "г";
            exponent = 1;
        }
    }
}
