/*
 * Builds the window's sample data: a fixed tree of Item nodes whose leaves each describe one
 * change, grouped under billing types, categories and records. The tree is assembled with nested
 * collection initializers, then Initialize on the root links parents and derives every inner
 * node's checked state from its leaves. The root is wrapped in a one-element collection exposed as
 * AllItems, and MainWindow sets an instance of this class as its DataContext.
 */
namespace IGCheckboxTree
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Inherits NotificationObject for the lambda-based FirePropertyChanged that AllItems uses.
    /// </summary>
    public class SetupChangesVM : NotificationObject
    {
        private ObservableCollection<Item> _allItems;
        public ObservableCollection<Item> AllItems
        {
            get { return this._allItems; }
            set
            {
                // Notifies only when a different collection instance is assigned; changes inside
                // the collection are reported by the collection itself.
                if (this._allItems != value)
                {
                    this._allItems = value;
                    FirePropertyChanged(() => AllItems);
                }
            }
        }

        /// <summary>
        /// The whole tree is built and initialized synchronously, so the object is fully populated
        /// once the constructor returns.
        /// </summary>
        public SetupChangesVM()
        {
            // The next line replaces this empty collection; both assignments raise PropertyChanged
            // before anything outside the constructor can have subscribed.
            AllItems = new ObservableCollection<Item>();
            this.AllItems = this.DoDifferences();
        }

        /// <summary>
        /// The three Item arguments are name, isEnabled and initial state. Only the leaves' initial
        /// states last, because Initialize overwrites the state of every inner node.
        /// </summary>
        private ObservableCollection<Item> DoDifferences()
        {
            // Children = { ... } is a collection initializer: it calls Add on the collection the
            // constructor created instead of using the private setter, so each Add raises
            // CollectionChanged and the parent subscribes to the child.
            Item root = 
                new Item("All Billing Types", false, false)
                {
                    Children =
                    {
                        // First Group
                        new Item("Client Billing", true, false)
                        {
                            // Its children resolve to true, null, true and false, so this group
                            // ends as null.
                            Children =
                            {
                                new Item("Active Participants", false, false)
                                {
                                    // A single checked leaf under a chain of single children makes
                                    // every node in this chain true after Initialize.
                                    Children =
                                    {
                                        new Item("Flossmoor", true, false)
                                        {
                                            Children =
                                            {
                                                new Item("Contact Info", true, false)
                                                {
                                                    Children =
                                                    {
                                                        new Item("Telephone Number", true, false)
                                                        {
                                                            // A leaf has no Children, so its initial true stays
                                                            // and counts once in both Accepted and Differences.
                                                            Children =
                                                            {
                                                                new Item("Extension changed from 1234 to 5555", true, true)
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                },
                                new Item("Eligible Employees", false, false)
                                {
                                    Children =
                                    {
                                        new Item("Alachua", true, false)
                                        {
                                            Children =
                                            {
                                                new Item("Rate", true, false)
                                                {
                                                    // Leaves true and false: this Rate node, its parent
                                                    // and the group above all become null (mixed).
                                                    Children =
                                                    {
                                                        new Item("Rate changed from 5.73 to 6.00", true, true),
                                                        new Item("Billing Frequency changed from Semi-Annually to Monthly", true, false)
                                                    }
                                                }
                                            }
                                        }
                                    }
                                },
                                new Item("Flat Rate", false, false)
                                {
                                    Children =
                                    {
                                        new Item("Alaska", true, false)
                                        {
                                            Children =
                                            {
                                                new Item("Rate", true, false)
                                                {
                                                    // A single checked leaf makes every node up to this
                                                    // group true.
                                                    Children =
                                                    {
                                                        new Item("Billing Frequency changed from Semi-Annually to Monthly", true, true)
                                                    }
                                                }
                                            }
                                        }
                                    }
                                },
                                new Item("Plan Participants", false, false)
                                {
                                    Children =
                                    {
                                        new Item("Detroit", true, false)
                                        {
                                            Children =
                                            {
                                                new Item("Rate", true, false)
                                                {
                                                    // A single unchecked leaf leaves its ancestors
                                                    // false; they already hold false, so SetIsChecked
                                                    // changes nothing and raises nothing.
                                                    Children =
                                                    {
                                                        new Item("Rate changed from 1.00 to 1.73", true, false)
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        },

                        // Second Group
                        new Item("Vendor Billing", false, false)
                        {
                            Children =
                            {
                                new Item("Active Contributors", false, false)
                                {
                                    // The single unchecked leaf makes this group resolve to false.
                                    Children =
                                    {
                                        new Item("AXA", true, false)
                                        {
                                            Children =
                                            {
                                                new Item("Contact Info", true, false)
                                                {
                                                    Children =
                                                    {
                                                        new Item("Telephone Number", true, false)
                                                        {
                                                            Children =
                                                            {
                                                                new Item("Changed from 333-4444 to 555-2222", true, false)
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                },
                                new Item("Plan Participant", false, false)
                                {
                                    Children =
                                    {
                                        new Item("VALIC", true, false)
                                        {
                                            Children =
                                            {
                                                new Item("Clients", true, false)
                                                {
                                                    Children =
                                                    {
                                                        new Item("Alachua", true, false)
                                                        {
                                                            // This is the deepest branch; Initialize recurses
                                                            // down the single-child chain before the two leaves
                                                            // decide its state.
                                                            Children =
                                                            {
                                                                new Item("Rate", true, false)
                                                                {
                                                                    // Both leaves are checked, so every node up to the
                                                                    // group becomes true. The second billing group then
                                                                    // sees false and true and becomes null, and that
                                                                    // makes the root null.
                                                                    Children =
                                                                    {
                                                                        new Item("Rate changed from 5.50 to 5.73", true, true),
                                                                        new Item("Some very long description here to test the text wrapping in the name column."
                                                                            + "  No difference should be this legnthy anyway...", true, true)
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                };

            // This must run after the whole tree is built: it sets Parent links depth-first and
            // verifies each inner node after its children. A finished child re-verifies its parent
            // before later siblings are done, so results can differ briefly, but each parent
            // verifies again once all its children finish.
            root.Initialize();

            // After Initialize the root reports Differences 8 (all leaves) and Accepted 5 (checked
            // leaves).
            ObservableCollection<Item> tempAllItems = new ObservableCollection<Item>();
            tempAllItems.Add(root);

            // AllItems is a collection, so the single root is returned as its only element.
            return tempAllItems;
        }
    }
}
