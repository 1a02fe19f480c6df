/*
 * Maps one item definition: a few identifying attributes, followed by optional child elements,
 * each in its own schema namespace. Each child adds a facet such as trading, stock, state, view,
 * timing, placement, production or locking. A child missing from the XML leaves its property null,
 * so whoever reads an item must check each facet for null before using it. XmlSerializer skips
 * unknown elements without throwing, so an element name or namespace that does not match exactly
 * also leaves the property null, with no error.
 */
using System;
using System.Xml.Serialization;
using Commons.Models.Settings.Dtos.Locks;

namespace Commons.Models.Settings.Dtos.Items {
    public class ItemDefinitionDto {

        [XmlAttribute(AttributeName="code")]
        public int Code {get; set;}

        [XmlAttribute(AttributeName="name")]
        public string Name {get; set;}

        [XmlAttribute(AttributeName="type")]
        public string Type {get; set;}

        [XmlAttribute(AttributeName="offsetGroup")]
        public string OffsetGroup {get; set;}

        /// <summary>
        /// This is read from the onlyForDevelopment attribute and is false when that attribute is
        /// absent.
        /// </summary>
        [XmlAttribute(AttributeName="onlyForDevelopment")]
        public bool Test {get; set;}



        [XmlElement(ElementName="taggable", Namespace="http://www.calnorex.com/schema/game/tag")]
        public TaggableDto Taggable {get; set;}

        [XmlElement(ElementName="buyable", Namespace="http://www.calnorex.com/schema/game/commerce")]
        public BuyableDto Buyable {get; set;}

        [XmlElement(ElementName="sellable", Namespace="http://www.calnorex.com/schema/game/commerce")]
        public SellableDto Sellable {get; set;}

        [XmlElement(ElementName="stockable", Namespace="http://www.calnorex.com/schema/game/stock")]
        public StockableDto Stockable {get; set;}

        [XmlElement(ElementName="consumable", Namespace="http://www.calnorex.com/schema/game/stock")]
        public ConsumableDto Consumable {get; set;}

        [XmlElement(ElementName="storage", Namespace="http://www.calnorex.com/schema/game/stock")]
        public StorageDto Storage {get; set;}

        /// <summary>
        /// The states appear as state children inside a stateful wrapper element, unlike the other
        /// facets, which are single elements.
        /// </summary>
        [XmlArray(ElementName="stateful", Namespace="http://www.calnorex.com/schema/game/stateful")]
        [XmlArrayItem(ElementName="state", Namespace="http://www.calnorex.com/schema/game/stateful")]
        public System.Collections.Generic.List<StateDto> States;

        /// <summary>
        /// The view namespace also holds data, resourceSupplier and wanderer, so only the element
        /// name tells these facets apart.
        /// </summary>
        [XmlElement(ElementName="view", Namespace="http://www.calnorex.com/schema/game/view")]
        public ViewableDto Viewable {get; set;}
        
        [XmlElement(ElementName="data", Namespace="http://www.calnorex.com/schema/game/view")]
        public DataViewableDto DataViewable {get; set;}

        [XmlElement(ElementName="timeSpawnable", Namespace="http://www.calnorex.com/schema/game/timer")]
        public TimeSpawnableDto TimeSpawnable {get; set;}

        [XmlElement(ElementName="resourceSupplier", Namespace="http://www.calnorex.com/schema/game/view")]
        public ResourceSupplierDto ResourceSupplier {get; set;}

        [XmlElement(ElementName="lock", Namespace="http://www.calnorex.com/schema/game/lock")]
        public LockDto Lock {get;set;}

        [XmlElement(ElementName="placeable", Namespace="http://www.calnorex.com/schema/game/grid")]
        public PlaceableDto Placeable {get; set;}

        [XmlElement(ElementName="producible", Namespace="http://www.calnorex.com/schema/game/manufacture")]
        public ProducibleDto Producible {get; set;}

        [XmlElement(ElementName="wanderer", Namespace="http://www.calnorex.com/schema/game/view")]
        public WandererDto Wanderer {get; set;}

        [XmlElement(ElementName="offerable", Namespace="http://www.calnorex.com/schema/game/buyer")]
        public OfferableDto Offerable {get;set;}
    }
}
