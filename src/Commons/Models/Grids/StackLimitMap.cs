/*
 * Keeps each item's stack limit on a grid tile in step with the items stacked there. Item lookup
 * and limit refresh go through a grid service taken from the injector when the object is built.
 * CanAddToStack asks whether every known item's limit accepts more. Update sets each item's
 * current value from its place in the list.
 */
using Commons.Models.Capabilities;
using Commons.Models.Items;
using Commons.Services.Grids;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Models.Grids {

    public class StackLimitMap {

        protected IGridService gridService;

        public StackLimitMap() {
            // The service is looked up by the name "gridService", so building this object needs
            // that entry registered.
            gridService = Commons.Injector.Context.Instance.GetObject<IGridService>("gridService");
        }

        public void UpdateStackLimit(int itemId) {
            gridService.UpdateStackLimit(itemId);
        }

        public void UpdateStackLimit(Placeable placeable) {
            gridService.UpdateStackLimit(placeable);
        }

        public bool CanAddToStack(List<Item> tileItems) {
            for (int i = 0; i < tileItems.Count; i++) {
                // Items are looked up again by Id, and ids the service doesn't return are skipped.
                Item item = gridService.GetItem(tileItems[i].Id);
                if (item == null) {
                    continue;
                }
                Placeable placeable = item.GetCapability<Placeable>();
                // Items with no stack limit add no rule, so an empty list returns true.
                if (placeable.StackLimit != null) {
                    if (!placeable.StackLimit.CanAddItem()) {
                        return false;
                    }
                }
            }
            return true;
        }

        public void Update(List<Item> tileItems) {
            for (int i = 0; i < tileItems.Count; i++) {
                Item item = gridService.GetItem(tileItems[i].Id);
                if (item == null) {
                    continue;
                }
                Placeable placeable = item.GetCapability<Placeable>();
                gridService.UpdateStackLimit(placeable);
                if (placeable.StackLimit != null) {
                    // The count is the number of entries after index i. With 3 items, index 0 gets
                    // 2 and index 2 gets 0.
                    int sum = tileItems.Count - 1 - i;
                    if (sum < 0) {
                        throw new InvalidOperationException("Decrement Empty Stack");
                    }
                    // With a limit of 1 and 3 items, index 0 gives a count of 2 and throws here.
                    if (sum > placeable.StackLimit.Limit) {
                        throw new InvalidOperationException("StackLimit Overflow");
                    }
                    placeable.StackLimit.CurrentValue = sum;
                    Debug.Log(string.Format("[StackLimitMap: Item={0}, StackLimit={1}]", item, placeable.StackLimit));
                }
            }
        }
    }
}
