/*
 * Tests SetupChangesVM's tree of Item nodes: its starting check states and Accepted and
 * Differences counts, how setting IsChecked spreads down to descendants and up to ancestors while
 * updating the counts, and how mixed or null states leave other items alone. Each test builds a
 * fresh view model and locates nodes by name with a depth-first search.
 */
namespace IGCheckboxTree.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using Xunit;

    public class SetupChangesVMTests
    {
        #region Helpers

        /// <summary>
        /// Searches pre-order, returning the first node whose Name matches, or null when none does;
        /// a misspelt name therefore fails as a NullReferenceException in the tests that use the
        /// result.
        /// </summary>
        private static Item Find(Item node, string name)
        {
            if (node.Name == name)
            {
                return node;
            }

            return node.Children.Select(child => Find(child, name)).FirstOrDefault(found => found != null);
        }

        #endregion

        #region Tests

        [Fact]
        public void TreeStartsWithStatesAndCountsFromItsChanges()
        {
            var vm = new SetupChangesVM();

            // Assert.Single both checks there is exactly one root and returns it.
            Item root = Assert.Single(vm.AllItems);
            Assert.Equal("All Billing Types", root.Name);
            // The root starts null because its descendants are mixed, with Flossmoor checked and
            // Detroit unchecked.
            Assert.Null(root.IsChecked);
            Assert.True(Find(root, "Flossmoor").IsChecked);
            Assert.False(Find(root, "Detroit").IsChecked);
            Assert.Equal(5, root.Accepted);
            Assert.Equal(8, root.Differences);
        }

        [Fact]
        public void CheckingAnItemReachesItsDescendantsAndAncestors()
        {
            Item root = new SetupChangesVM().AllItems[0];
            var notices = new List<string>();
            // Only the root is subscribed, so this records just the notices raised on the root
            // itself.
            root.PropertyChanged += (sender, e) => notices.Add(e.PropertyName);

            Find(root, "Detroit").IsChecked = true;
            Assert.True(Find(root, "Rate changed from 1.00 to 1.73").IsChecked);
            Assert.True(Find(root, "Plan Participants").IsChecked);
            // One more accepted change than the starting 5.
            Assert.Equal(6, root.Accepted);
            Assert.Contains("Accepted", notices);

            Item clientBilling = Find(root, "Client Billing");
            clientBilling.IsChecked = false;
            // Dropping from 6 to 2 means Client Billing held 4 accepted changes.
            Assert.Equal(2, root.Accepted);
            Assert.Equal(0, clientBilling.Accepted);
            Assert.False(Find(root, "Flossmoor").IsChecked);
            Assert.Null(root.IsChecked);

            // Checking a single leaf is expected to check AXA and Vendor Billing as well, and the
            // root rises from 2 to 3.
            Find(root, "Changed from 333-4444 to 555-2222").IsChecked = true;
            Assert.True(Find(root, "AXA").IsChecked);
            Assert.True(Find(root, "Vendor Billing").IsChecked);
            Assert.Equal(3, root.Accepted);
        }

        [Fact]
        public void MixedAndNullStatesLeaveOtherItemsAsTheyWere()
        {
            Item root = new SetupChangesVM().AllItems[0];

            // Unchecking one of two checked changes leaves its parents mixed.
            Find(root, "Rate changed from 5.50 to 5.73").IsChecked = false;
            Assert.Null(Find(root, "VALIC").IsChecked);
            Assert.Null(Find(root, "Vendor Billing").IsChecked);

            // Setting null on a parent leaves its children as they were.
            Item flossmoor = Find(root, "Flossmoor");
            // Setting a parent to null is expected not to cascade into its children.
            flossmoor.IsChecked = null;
            Assert.True(Find(root, "Contact Info").IsChecked);
            Assert.True(Find(root, "Extension changed from 1234 to 5555").IsChecked);
        }

        #endregion
    }
}
