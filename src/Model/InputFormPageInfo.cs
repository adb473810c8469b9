/*
 * Tracks, for one form page, which XML profiles are placed and which designer elements show each
 * of them. Two sets are kept in parallel. The in-display set holds the profiles currently on the
 * page, while the all set also keeps removed profiles whose IsAddNew is false, which are flagged
 * deleted instead. Each set is an observable list of profiles plus a dictionary from profile to
 * its elements, and callers see both only through read-only wrappers over the same private
 * collections. AddXML, RemoveXML and RemoveChildControlOnly keep each list and its dictionary in
 * step.
 */
using CYBETO.FormDesigner.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using Fluent;
using CYBETO.FormDesigner.Common;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Sources.Model.InputFormProfiles;

namespace CYBETO.FormDesigner.Model
{
    public class InputFormPageInfo
    {

        private ObservableCollection<XMLCommonProfile> _XMLProfilesInDisplay;
        /// <summary>
        /// The read-only wrappers sit over the private collections, so they reflect later changes
        /// without being replaced.
        /// </summary>
        public ReadOnlyObservableCollection<XMLCommonProfile> XMLProfilesInDisplay;

        private ObservableCollection<XMLCommonProfile> _XMLALLProfiles;
        public ReadOnlyObservableCollection<XMLCommonProfile> XMLALLProfiles;

        /// <summary>
        /// Tab order entries. Unlike the other collections this one is exposed directly, and
        /// DeleteAllXML does not touch it.
        /// </summary>
        public ObservableCollection<XMLTabOrderProfile> XMLTabProfile;

        /// <summary>
        /// A grouped parent profile's list can hold elements whose DataContext is a child profile;
        /// RemoveChildControlOnly removes those one at a time.
        /// </summary>
        private Dictionary<XMLCommonProfile, List<FrameworkElement>> _XMLControlPairInDisplay;
        public ReadOnlyDictionary<XMLCommonProfile, List<FrameworkElement>> XMLControlPairInDiaplay;
        private Dictionary<XMLCommonProfile, List<FrameworkElement>> _XMLALLControlPair;
        public ReadOnlyDictionary<XMLCommonProfile, List<FrameworkElement>> XMLALLControlPair;

        public int Page { get; private set; }

        /// <summary>
        /// Each wrapper is created once here. The private collections are later only cleared, never
        /// reassigned, so the wrappers stay valid.
        /// </summary>
        public InputFormPageInfo(int page)
        {
            this.Page = page;
            this._XMLProfilesInDisplay = new ObservableCollection<XMLCommonProfile>();
            this.XMLProfilesInDisplay = new ReadOnlyObservableCollection<XMLCommonProfile>(this._XMLProfilesInDisplay);
            this._XMLControlPairInDisplay = new Dictionary<XMLCommonProfile, List<FrameworkElement>>();
            this.XMLControlPairInDiaplay = new ReadOnlyDictionary<XMLCommonProfile, List<FrameworkElement>>(this._XMLControlPairInDisplay);

            this._XMLALLProfiles = new ObservableCollection<XMLCommonProfile>();
            this.XMLALLProfiles = new ReadOnlyObservableCollection<XMLCommonProfile>(this._XMLALLProfiles);
            this._XMLALLControlPair = new Dictionary<XMLCommonProfile, List<FrameworkElement>>();
            this.XMLALLControlPair = new ReadOnlyDictionary<XMLCommonProfile, List<FrameworkElement>>(this._XMLALLControlPair);

            this.XMLTabProfile = new ObservableCollection<XMLTabOrderProfile>();
        }

        /// <summary>
        /// A profile is registered in each set only once, but the element is appended to both lists
        /// on every call, so adding the same element twice stores it twice. Example: AddXML(p, a)
        /// then AddXML(p, b) gives one entry for p with elements [a, b] in both dictionaries.
        /// </summary>
        public void AddXML(XMLCommonProfile targetXml, FrameworkElement targetControl)
        {
            if (this._XMLControlPairInDisplay.ContainsKey(targetXml) == false)
            {
                this._XMLProfilesInDisplay.Add(targetXml);
                this._XMLControlPairInDisplay.Add(targetXml, new List<FrameworkElement>());
            }
            if (this._XMLALLControlPair.ContainsKey(targetXml) == false)
            {
                this._XMLALLProfiles.Add(targetXml);
                this._XMLALLControlPair.Add(targetXml, new List<FrameworkElement>());
            }
            this._XMLControlPairInDisplay[targetXml].Add(targetControl);
            this._XMLALLControlPair[targetXml].Add(targetControl);
        }

        /// <summary>
        /// The profile is always dropped from the display set. If it was not newly added, it stays
        /// in the all set and is flagged with UpdateIsDelete. A newly added profile is removed from
        /// the all set as well, leaving no record.
        /// </summary>
        public void RemoveXML(XMLCommonProfile targetXml)
        {
            this._XMLProfilesInDisplay.Remove(targetXml);
            this._XMLControlPairInDisplay.Remove(targetXml);
            if (!targetXml.IsAddNew)
            {
                targetXml.UpdateIsDelete();
                return;
            }

            this._XMLALLProfiles.Remove(targetXml);
            this._XMLALLControlPair.Remove(targetXml);
        }
        /// <summary>
        /// Removes one child's element from its group parent's entries and leaves the profile lists
        /// unchanged. Nothing happens unless both profiles are non-null and have IsEnableGroup set.
        /// </summary>
        public void RemoveChildControlOnly(XMLCommonProfile child, XMLCommonProfile parent)
        {
            if (child is null || !child.IsEnableGroup || parent is null || !parent.IsEnableGroup)
            {
                return;
            }

            this.RemoveControlFromChildXml(this._XMLControlPairInDisplay, child, parent);
            // As in RemoveXML, a child that was not newly added keeps its element in the all set
            // and is flagged deleted instead.
            if (!child.IsAddNew)
            {
                child.UpdateIsDelete();
                return;
            }
            this.RemoveControlFromChildXml(_XMLALLControlPair, child, parent);
        }

        /// <summary>
        /// Removes at most the first element in the parent's list whose DataContext equals the
        /// child. A missing parent or no match changes nothing.
        /// </summary>
        private void RemoveControlFromChildXml(Dictionary <XMLCommonProfile, List<FrameworkElement>> src,  XMLCommonProfile child, XMLCommonProfile parent)
        {
            if (!src.ContainsKey(parent))
            {
                return;
            }

            var targetXmlInDisplayList = src[parent];
            var matchedControl = GetMatchedXmlControl(targetXmlInDisplayList, child);
            if (matchedControl != null)
            {
                targetXmlInDisplayList.Remove(matchedControl);
            }
        }

        /// <summary>
        /// Returns the first element whose DataContext is an XMLCommonProfile equal to xml. Null
        /// elements and other contexts are skipped, and no match gives null.
        /// </summary>
        public FrameworkElement GetMatchedXmlControl(List<FrameworkElement> controls, XMLCommonProfile xml)
        {
            foreach (FrameworkElement controlInDisplay in controls)
            {
                if ((controlInDisplay?.DataContext as XMLCommonProfile)?.Equals(xml) ?? false)
                {
                    return controlInDisplay;
                }
            }
            return null;
        }

        /// <summary>
        /// Empties both sets without flagging any profile as deleted.
        /// </summary>
        public void DeleteAllXML()
        {
            this._XMLProfilesInDisplay.Clear();
            this._XMLControlPairInDisplay.Clear();
            this._XMLALLProfiles.Clear();
            this._XMLALLControlPair.Clear();
        }


        /// <summary>
        /// Returns true as soon as any profile in the all set, including removed ones, reports
        /// IsEnabledViewer; an empty page gives false.
        /// </summary>
        public bool IsExistUpdateProfile()
        {
            foreach (XMLCommonProfile xml in this._XMLALLProfiles)
            {
                if (xml.IsEnabledViewer())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when no profile in the all set has IsUpdate, so an empty page also counts
        /// as just read.
        /// </summary>
        public bool IsImmediatelyAfterReading()
        {
            foreach (XMLCommonProfile xml in this._XMLALLProfiles)
            {
                if (xml.IsUpdate)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Binds a property of source to a path on that same element, by default two-way and
        /// updating on every change.
        /// </summary>
        private void BindPropertyOwnSource(FrameworkElement source, DependencyProperty property, string path, UpdateSourceTrigger trigger = UpdateSourceTrigger.PropertyChanged, BindingMode mode = BindingMode.TwoWay)
        {
            var binding = new Binding();
            binding.Source = source;
            binding.Path = new System.Windows.PropertyPath(path);
            binding.UpdateSourceTrigger = trigger;
            binding.Mode = mode;
            source.SetBinding(property, binding);
        }
    }
}
