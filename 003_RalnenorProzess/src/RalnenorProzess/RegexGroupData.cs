using System;
using System.Collections.Generic;

namespace RalnenorProzess
{
    /// <summary>
    /// Provides all defined regex-groups.
    /// </summary>
    class RegexGroupData
    {
        private Dictionary<string, string> groupValues;
        internal Dictionary<string, string> GroupValues
        {
            get { return this.groupValues; }
            set { this.groupValues = value; }
        }
        internal string JobId
        {
            get
            {
                // The key is lower case "jobid", as written by addTemporarySingleElement; an
                // instance on which addNewJob was never called yields empty here.
                if (this.groupValues.ContainsKey("jobid"))
                {
                    return this.groupValues["jobid"];
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns a value from the dictionary "groupValues" by element name "key".
        /// </summary>
        /// <param name="key">Name of the element.</param>
        /// <returns>Value of the element or empty.</returns>
        internal string getElement(string key)
        {
            // A missing key yields an empty string rather than throwing, so callers cannot tell an
            // absent group from one matched as empty.
            if (this.groupValues.ContainsKey(key))
            {
                return groupValues[key];
            }
            return string.Empty;
        }

        /// <summary>
        /// Creates a new RegexGroups-Object.
        /// The element "groupValues" will be filled with all necessary groups.
        /// </summary>
        public RegexGroupData()
        {
            // Pre-seeding g1..gN with empty values means every global group is present even when
            // the match supplied none; with a maximum of 3 the keys are g1, g2 and g3.
            this.groupValues = new Dictionary<string, string>();
            for (int i = 1; i <= GlobalContext.Instance.iniGeneralMaximumIndexOfGRegexGroups; i++)
            {
                this.groupValues.Add("g" + i.ToString(), string.Empty);
            }
        }

        /// <summary>
        /// The single elements here use Dictionary.Add, so calling addNewJob twice on one instance
        /// throws on the duplicate "jobid" key. The index groups are cleared first and can be
        /// re-added.
        /// </summary>
        internal void addNewJob(Dictionary<string, string> newJobDict)
        {
            addTemporarySingleElement(GlobalContext.RegexPrefix.JOBID, newJobDict);
            addTemporarySingleElement(GlobalContext.RegexPrefix.ACTION, newJobDict);
            addTemporaryIndexGroup(GlobalContext.RegexPrefix.X, newJobDict);
            // G groups are overwritten in place rather than removed and re-added, so g-keys absent
            // from the input keep their earlier value.
            addGlobalIndexGroup(GlobalContext.RegexPrefix.G, newJobDict);
            //for PostProcessing
            addTemporarySingleElement(GlobalContext.RegexPrefix.POST_CON_ERR_IN, newJobDict);
            addTemporarySingleElement(GlobalContext.RegexPrefix.POST_CON_ERR_IN_TURN, newJobDict);
            addTemporarySingleElement(GlobalContext.RegexPrefix.POST_CON_ERR_IN_RELOC, newJobDict);
            addTemporarySingleElement(GlobalContext.RegexPrefix.POST_CON_ERR_IN_RELOC_TURN, newJobDict);
        }

        internal void addYGroupToJob(Dictionary<string, string> yGroupDict)
        {
            // Replaces any earlier y1..yN values; keys missing from the input become empty
            // strings.
            addTemporaryIndexGroup(GlobalContext.RegexPrefix.Y, yGroupDict);
        }

        internal void addAutoIdGroup(Dictionary<string, string> aGroupDict)
        {
            addTemporaryIndexGroup(GlobalContext.RegexPrefix.A, aGroupDict);
        }

        /// <summary>
        /// Adds elements to the "groupsValue"-dictionary if existing within the
        /// "elementsToAdd"-dictionary.
        /// </summary>
        /// <param name="regexPrefix">Type of regex group i.e. "g".</param>
        /// <param name="elementsToAdd">Dictionary with the elements to be added.</param>
        private void addGlobalIndexGroup(GlobalContext.RegexPrefix regexPrefix, Dictionary<string, string> elementsToAdd)
        {
            //does "regexPrefix" indicate global regex group.
            if (regexPrefix.Equals(GlobalContext.RegexPrefix.G))
            {
                //mark the groups, that take part of the regex search.
                //this is done because only G-Values defined within the
                //"user.ini" are of interest.
                //marking is done by writing their value into the dictionary.
                for (int i = 1; i <= GlobalContext.Instance.iniGeneralMaximumIndexOfGRegexGroups; i++)
                {
                    // Only indexes up to the configured maximum are taken over; a "g7" in the
                    // input is ignored when the maximum is 5.
                    string key = "g" + i.ToString();
                    if (elementsToAdd.ContainsKey(key))
                    {
                        try
                        {
                            // Remove then Add acts as an overwrite; Remove on a missing key simply
                            // returns false.
                            this.groupValues.Remove(key);
                            this.groupValues.Add(key, elementsToAdd[key]);
                        }
                        catch (Exception)
                        {
                            GlobalContext.Instance.submitErrorLog("Unexpected error in method addGlobalIndexGroup");
                        }
                    }
                }
            }
            else
            {
                GlobalContext.Instance.submitErrorLog("Unexpected error in method addGlobalIndexGroup: regexPrefix unknown.");
            }
        }

        /// <summary>
        /// Adds elements to the "groupsValue"-dictionary if existing within the
        /// "elementToAdd"-dictionary.
        /// </summary>
        /// <param name="regexPrefix">Type of regex group i.e. "jobid".</param>
        /// <param name="elementToAdd">Dictionary with the elements to be added.</param>
        private void addTemporarySingleElement(GlobalContext.RegexPrefix regexPrefix, Dictionary<string, string> elementToAdd)
        {
            string key = string.Empty;
            switch (regexPrefix)
            {
                case GlobalContext.RegexPrefix.ACTION:
                    key = "action";
                    break;
                case GlobalContext.RegexPrefix.JOBID:
                    key = "jobid";
                    break;

                //For PostProcessing:
                case GlobalContext.RegexPrefix.POST_CON_ERR_IN:
                    key = "postConErrIn";
                    break;
                case GlobalContext.RegexPrefix.POST_CON_ERR_IN_TURN:
                    key = "postConErrInTurn";
                    break;
                case GlobalContext.RegexPrefix.POST_CON_ERR_IN_RELOC:
                    key = "postConErrInReloc";
                    break;
                case GlobalContext.RegexPrefix.POST_CON_ERR_IN_RELOC_TURN:
                    key = "postConErrInRelocTurn";
                    break;
            }
            // An unmapped prefix leaves the key empty, so nothing is added for it.
            if (!key.Equals(string.Empty))
            {
                // Add throws ArgumentException if the key is already present, which is why this
                // must run only once per key on an instance.
                this.groupValues.Add(key, elementToAdd.ContainsKey(key)
                    ? elementToAdd[key]
                    : string.Empty);
            }
        }

        /// <summary>
        /// Adds elements to the "groupsValue"-dictionary if existing within the
        /// "elementsToAdd"-dictionary.
        /// </summary>
        /// <param name="regexPrefix">Type of regex group i.e. "y".</param>
        /// <param name="elementsToAdd">Dictionary with the elements to be added.</param>
        private void addTemporaryIndexGroup(GlobalContext.RegexPrefix regexPrefix, Dictionary<string, string> elementsToAdd)
        {
            string prefix;
            int maxIndexOfGroup;
            setPrefixAndIndex(regexPrefix, out prefix, out maxIndexOfGroup);
            // The old entries are removed first so that Add below cannot hit a duplicate key when
            // a group is set a second time.
            removeTemporaryIndexGroup(regexPrefix);
            //fill the dictionary "groupsValue" with the desired group, too
            for (int i = 0; i < maxIndexOfGroup; i++)
            {
                string key = prefix + (i + 1).ToString();
                this.groupValues.Add(key, elementsToAdd.ContainsKey(key)
                    ? elementsToAdd[key]
                    : string.Empty);
            }

        }

        /// <summary>
        /// Removes the elements of the given index group from the "groupsValue"-dictionary.
        /// Auxiliary-method for "addTemporaryIndexGroup"
        /// </summary>
        private void removeTemporaryIndexGroup(GlobalContext.RegexPrefix regexPrefix)
        {
            string prefix;
            int maxIndexOfGroup;
            setPrefixAndIndex(regexPrefix, out prefix, out maxIndexOfGroup);
            // Remove on an absent key returns false rather than throwing, so the first call for a
            // group just finds nothing to remove.
            for (int i = 1; i <= maxIndexOfGroup; i++)
            {
                string key = prefix + i.ToString();
                try
                {
                    this.groupValues.Remove(key);
                }
                catch (Exception)
                {
                    GlobalContext.Instance.submitErrorLog("Unexpected error in method removeTemporaryIndexGroup.");
                }
            }
        }


        private void setPrefixAndIndex(GlobalContext.RegexPrefix regexPrefix, out string prefix, out int maxIndexOfGroup)
        {
            // Any other prefix, including G, yields an empty prefix and 0, so the add and remove
            // loops do nothing for it.
            prefix = string.Empty;
            maxIndexOfGroup = 0;
            switch (regexPrefix)
            {
                case GlobalContext.RegexPrefix.X:
                    prefix = "x";
                    maxIndexOfGroup = GlobalContext.Instance.iniGeneralMaximumIndexOfXRegexGroups;
                    break;
                case GlobalContext.RegexPrefix.Y:
                    prefix = "y";
                    maxIndexOfGroup = GlobalContext.Instance.iniPostProcessingMaximumIndexOfYRegexGroups;
                    break;
                case GlobalContext.RegexPrefix.A:
                    prefix = "a";
                    maxIndexOfGroup = GlobalContext.Instance.iniAutoIdMaximumIndexOfARegexGroups;
                    break;
            }
        }

    }
}
