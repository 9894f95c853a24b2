// Host types of RT_PartSearch that the parts refer to are declared in RT_SupplyChain (SupplyChainDto.cs), where the plug-ins look them up.
