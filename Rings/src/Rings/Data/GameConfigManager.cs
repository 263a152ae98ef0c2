/*
 * Loads the five game configs from Resources/Config on the first call of LoadConfigsIfNeeded and
 * keeps them on one shared instance. Each JSON array is parsed into records, and each config
 * object then indexes those records by key. Until that first call, every config property is null.
 */
using GameDataHelper;

namespace Rings.Data
{
    /// <summary>
    /// Holds every config, read once from the JSON files under Resources/Config.
    /// </summary>
    public class GameConfigManager
    {
        #region 公開屬性
        public static readonly GameConfigManager Instance = new GameConfigManager();

        public ItemConfig ItemConfig { get; private set; }

        public SkillCardConfig SkillCardConfig { get; private set; }

        public PayStoreConfig PayStoreConfig { get; private set; }

        public ExchargeCollectConfig ExchargeCollectConfig { get; private set; }

        public CharacterInfoConfig CharacterInfoConfig { get; private set; }
        #endregion

        #region 公開函式
        public void LoadConfigsIfNeeded()
        {
            // ItemConfig acts as the loaded flag. It is set first, so once it is non-null, later
            // calls return at once.
            if (ItemConfig != null)
            {
                return;
            }

            // One helper parses all five files in turn.
            JSONHelper helper = new JSONHelper();
            ItemConfig = new ItemConfig(helper.LoadFromResources<ItemData[]>("Config/ItemConfig"));
            SkillCardConfig = new SkillCardConfig(helper.LoadFromResources<SkillCardData[]>("Config/SkillCardConfig"));
            PayStoreConfig = new PayStoreConfig(helper.LoadFromResources<PayStoreData[]>("Config/PayStoreConfig"));
            ExchargeCollectConfig = new ExchargeCollectConfig(helper.LoadFromResources<ExchargeCollectData[]>("Config/ExchargeCollectConfig"));
            CharacterInfoConfig = new CharacterInfoConfig(helper.LoadFromResources<CharacterData[]>("Config/CharacterInfoConfig"));
        }
        #endregion
    }
}
