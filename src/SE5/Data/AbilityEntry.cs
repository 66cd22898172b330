/*
 * Holds one ability as six text fields, read from a record's property dictionary by Create and
 * written back by Store as aligned "Key := Value" lines. Create reads lower-case keys after a
 * prefix, as RecordParser lower-cases every name, while Store writes the same keys capitalised, so
 * a stored entry reads back unchanged once its names are lower-cased. Create is virtual so that a
 * derived entry, such as one with a chance, can read its extra keys after these.
 */
using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// One ability of a system type, a system or a stellar object, read from and written to
    /// "Ability N ..." lines.
    /// </summary>
    internal class AbilityEntry : IRecord
    {
        private string _abilityType;
        private string _scope;
        private string _description;
        private string _amount1Formula;
        private string _amount2Formula;
        private string _rangeFormula;

        public AbilityEntry()
        {
        }

        public string AbilityType
        {
            get { return _abilityType; }
            set { _abilityType = value; }
        }

        public string Scope
        {
            get { return _scope; }
            set { _scope = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Amount1Formula
        {
            get { return _amount1Formula; }
            set { _amount1Formula = value; }
        }

        public string Amount2Formula
        {
            get { return _amount2Formula; }
            set { _amount2Formula = value; }
        }

        public string RangeFormula
        {
            get { return _rangeFormula; }
            set { _rangeFormula = value; }
        }

        /// <summary>
        /// A plain copy, so edits to it leave the entry it was made from unchanged.
        /// </summary>
        public AbilityEntry Clone()
        {
            // Strings are immutable, so copying the references gives a copy whose later edits
            // can't reach this entry.
            AbilityEntry copy = new AbilityEntry();
            copy._abilityType = _abilityType;
            copy._scope = _scope;
            copy._description = _description;
            copy._amount1Formula = _amount1Formula;
            copy._amount2Formula = _amount2Formula;
            copy._rangeFormula = _rangeFormula;
            return copy;
        }

        /// <summary>
        /// The prefix picks out one entry's keys among those of a bigger record. Each of the six
        /// keys must be present, or the dictionary indexer throws KeyNotFoundException and leaves
        /// the entry half filled.
        /// </summary>
        public virtual void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            _abilityType = properties[prefix + "type"];
            _description = properties[prefix + "description"];
            _scope = properties[prefix + "scope"];
            _rangeFormula = properties[prefix + "range formula"];
            _amount1Formula = properties[prefix + "amount 1 formula"];
            _amount2Formula = properties[prefix + "amount 2 formula"];
        }

        /// <summary>
        /// Writes the keys Create reads back, in the 50-column layout of the data files.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            // {0,-50} left-aligns the key in 50 characters, so every ":=" starts at the same
            // column whatever the key's length.
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Type", _abilityType);
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Description", _description);
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Scope", _scope);
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Range Formula", _rangeFormula);
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Amount 1 Formula", _amount1Formula);
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Amount 2 Formula", _amount2Formula);
        }
    }
}
