namespace RT_SystemDesign.ECO {
}
