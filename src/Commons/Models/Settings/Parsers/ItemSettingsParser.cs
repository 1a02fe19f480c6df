using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Commons.Models.Capabilities;
using Commons.Models.Definitions;
using Commons.Models.Grids;
using Commons.Models.Settings.Dtos;
using Commons.Models.Settings.Dtos.Items;
using Commons.Models.Settings.Mappers;
using Commons.Models.StateMachines.Definitions;
using Commons.Models.StateMachines.Transitions.Conditions;
using Commons.Parser;

namespace Commons.Models.Settings.Parsers
{
	/// <summary>
	/// Reads the item file (Data/items) into ItemSettings, one item per step: its code, name, type
	/// and lock, and the capabilities the game has definitions for (tags, view data, placement,
	/// stock, storage, states with their actions and transitions with their costs and rewards); a
	/// transition with a time is due that many seconds after its state began.
	/// </summary>
	public class ItemSettingsParser : BaseXmlParser<ItemConfigDto>, ISettingsParser
	{
		public const string Path = "Data/items";

		private ItemConfigDto config;

		private LockMapper lockMapper;

		private TradeValueMapper tradeValueMapper;

		public int NumObjects { get; private set; }

		public int TotalObjects { get; private set; }

		public void Load()
		{
			LoadFromResources(Path);
			config = Deserialize();
			textReader.Close();
			TotalObjects = config.Items == null ? 0 : config.Items.Count;
		}

		/// <summary>
		/// The settings are added to the model once every item is read.
		/// </summary>
		public IEnumerator Parse(ParserContext context, ISettingsModel settingsModel)
		{
			Dictionary<int, ItemDefinition> items = new Dictionary<int, ItemDefinition>();
			lockMapper = new LockMapper(context);
			tradeValueMapper = new TradeValueMapper(lockMapper);
			for (NumObjects = 0; NumObjects < TotalObjects; )
			{
				ItemDefinition definition = Map(config.Items[NumObjects]);
				items[definition.Code] = definition;
				NumObjects++;
				yield return null;
			}
			settingsModel.AddSetting(new ItemSettings(items));
		}

		private ItemDefinition Map(ItemDefinitionDto dto)
		{
			ItemDefinition definition = new ItemDefinition(dto.Code, dto.Name);
			definition.Type = dto.Type;
			definition.Lock = lockMapper.Map(dto.Lock);
			if (dto.Taggable != null)
			{
				definition.AddCapability(new Taggable(dto.Taggable.Tags ?? new List<string>()));
			}
			if (dto.DataViewable != null)
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				foreach (XmlAttribute value in dto.DataViewable.Values ?? new XmlAttribute[0])
				{
					values[value.LocalName] = value.Value;
				}
				definition.AddCapability(new DataViewableDefinition(values));
			}
			if (dto.Placeable != null)
			{
				definition.AddCapability(MapPlaceable(dto.Placeable));
			}
			if (dto.Stockable != null)
			{
				definition.AddCapability(new Stockable(dto.Stockable.Storage, dto.Stockable.GameFeature));
			}
			if (dto.Storage != null)
			{
				Storage storage = new Storage(dto.Storage.Name, dto.Storage.CapacityLimitCode, lockMapper.Map(dto.Storage.Lock));
				storage.SetCapable(definition);
				definition.AddCapability(storage);
			}
			if (dto.States != null)
			{
				definition.AddCapability(MapStates(dto.States));
			}
			return definition;
		}

		/// <summary>
		/// The collision is a TileCollision name (Solid when absent).
		/// </summary>
		private static PlaceableDefinition MapPlaceable(PlaceableDto dto)
		{
			TileCollision collision = dto.Collision == null ? TileCollision.Solid : (TileCollision) Enum.Parse(typeof(TileCollision), dto.Collision, true);
			PlaceableDefinition placeable = new PlaceableDefinition(dto.Width, dto.Length, collision);
			foreach (StackLimitDto limit in dto.StackLimits ?? new List<StackLimitDto>())
			{
				placeable.StackLimits.Add(new StackLimitDefinition(limit.LimitValue.Value));
			}
			return placeable;
		}

		/// <summary>
		/// Every state first, so a transition finds the state it goes to wherever that is written.
		/// </summary>
		private StatefulDefinition MapStates(List<StateDto> dtos)
		{
			StatefulDefinition stateful = new StatefulDefinition();
			List<StatefulStateDefinition> states = new List<StatefulStateDefinition>();
			foreach (StateDto dto in dtos)
			{
				StatefulStateDefinition state = new StatefulStateDefinition(dto.Id, dto.Name);
				state.TransformTo = dto.TransformTo;
				foreach (StateActionDto actionDto in dto.Actions ?? new List<StateActionDto>())
				{
					StateActionDefinition action = new StateActionDefinition(actionDto.Type, lockMapper.Map(actionDto.Lock), actionDto.Internal);
					action.Cost = tradeValueMapper.Map(actionDto.Cost);
					action.Reward = tradeValueMapper.Map(actionDto.Reward);
					state.AddAction(action.Type, action);
				}
				states.Add(state);
				stateful.AddState(state);
			}
			for (int i = 0; i < dtos.Count; i++)
			{
				foreach (StateTransitionDto dto in dtos[i].Transitions ?? new List<StateTransitionDto>())
				{
					TransitionDefinition transition = new TransitionDefinition(dto.Name, states[i], stateful.GetState(dto.To), lockMapper.Map(dto.Lock));
					transition.Cost = tradeValueMapper.Map(dto.Cost);
					transition.Reward = tradeValueMapper.Map(dto.Reward);
					if (dto.TimeInSecs.HasValue)
					{
						transition.Condition.Conditions.Add(new TimeTransitionCondition(dto.TimeInSecs.Value));
					}
					states[i].AddTransition(transition);
				}
			}
			return stateful;
		}
	}
}
