using System;
using System.Collections.Generic;
using System.Globalization;
using Commons.Models.Locks;
using Commons.Models.Settings.Dtos;
using Commons.Models.Settings.Dtos.Locks;
using Commons.Models.Settings.Matchers.Operators;
using Commons.Models.Settings.Parsers;

namespace Commons.Models.Settings.Mappers
{
	/// <summary>
	/// Maps a lock element to a Lock. A lock with id-ref is the one defined earlier with that id;
	/// a lock with an id is recorded in the parser context for later references. Condition kinds
	/// with no checker (goal, feature, placedItem, ...) are refused when read. The buy methods of
	/// its buyable element give its buy prices.
	/// </summary>
	public class LockMapper : IMapper<LockDto, Lock>
	{
		private readonly ParserContext context;

		public LockMapper(ParserContext context)
		{
			this.context = context;
		}

		/// <summary>
		/// Null for no lock element.
		/// </summary>
		public Lock Map(LockDto config)
		{
			if (config == null)
			{
				return null;
			}
			if (config.IdRef != 0)
			{
				Lock found;
				if (!context.Locks.TryGetValue(config.IdRef, out found))
				{
					throw new FormatException("Lock id-ref " + config.IdRef + " names no lock read before it");
				}
				return found;
			}
			Lock lockObject = new Lock(config.Id);
			foreach (IUnlockConditionDto dto in config.GetAllUnlockConditionDto())
			{
				lockObject.UnlockConditions.Add(MapCondition(dto));
			}
			if (config.Buyable != null)
			{
				foreach (BuyMethodDto method in config.Buyable.BuyMethods ?? new List<BuyMethodDto>())
				{
					lockObject.BuyPrices[method.Name] = new TradeValueMapper(this).Map(method.Cost);
				}
			}
			if (config.Id >= 0)
			{
				context.Locks[config.Id] = lockObject;
			}
			return lockObject;
		}

		private IUnlockCondition MapCondition(IUnlockConditionDto dto)
		{
			if (dto is DateUnlockConditionDto)
			{
				DateUnlockConditionDto date = (DateUnlockConditionDto) dto;
				return new DateUnlockCondition(ParseDate(date.From), ParseDate(date.To));
			}
			if (dto is NestedUnlockConditionDto)
			{
				NestedUnlockConditionDto nestedDto = (NestedUnlockConditionDto) dto;
				NestedUnlockCondition nested = new NestedUnlockCondition(nestedDto.OperatorId);
				foreach (IUnlockConditionDto inner in nestedDto.GetAllUnlockConditionDto())
				{
					nested.UnlockConditions.Add(MapCondition(inner));
				}
				return nested;
			}
			if (dto is ClientSwitchUnlockConditionDto)
			{
				return new ClientSwitchUnlockCondition(((ClientSwitchUnlockConditionDto) dto).Key);
			}
			if (dto is UserStatsUnlockConditionDto)
			{
				return MapStats((UserStatsUnlockConditionDto) dto);
			}
			EnvironmentUnlockConditionDto environment = dto as EnvironmentUnlockConditionDto;
			if (environment != null && environment.Profile == null)
			{
				return new EnvironmentUnlockCondition(environment.Platform, environment.DeviceLanguage);
			}
			throw new NotSupportedException("Unlock condition not supported: " + dto.GetType().Name);
		}

		/// <summary>
		/// Only the stats given (not 0) are compared.
		/// </summary>
		private static UserStatsUnlockCondition MapStats(UserStatsUnlockConditionDto dto)
		{
			OperatorType operatorType = OperatorType.GetByName(dto.Operator);
			if (operatorType == null)
			{
				throw new FormatException("Unknown operator " + dto.Operator);
			}
			UserStatsUnlockCondition stats = new UserStatsUnlockCondition(operatorType);
			int[] values = { dto.Coins, dto.Credits, dto.Energy, dto.Xp, dto.XpLevel };
			string[] names = { "coins", "credits", "energy", "xp", UserStatsUnlockCondition.XpLevel };
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] != 0)
				{
					stats.Values[names[i]] = values[i];
				}
			}
			return stats;
		}

		/// <summary>
		/// An ISO date or date-time read as UTC; null or empty gives no bound.
		/// </summary>
		private static DateTime? ParseDate(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return null;
			}
			return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}
	}
}
