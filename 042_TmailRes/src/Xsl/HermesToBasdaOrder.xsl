<?xml version="1.0" encoding="utf-8"?>
<!-- A Hermes message into a BASDA eBIS-XML Order (head, references, date, supplier, buyer, lines,
     totals), the document sent to the trading partner. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:template match="/Hermes/Message">
    <Order>
      <OrderHead><Schema><Version>3.09</Version></Schema><DocumentType>Order</DocumentType></OrderHead>
      <OrderReferences><BuyersOrderNumber><xsl:value-of select="@Reference"/></BuyersOrderNumber></OrderReferences>
      <OrderDate><xsl:value-of select="@Date"/></OrderDate>
      <Supplier><Party><xsl:value-of select="From/@Name"/></Party><Contact><EMail><xsl:value-of select="From/@Email"/></EMail></Contact></Supplier>
      <Buyer><BuyerReferences><SuppliersCodeForBuyer><xsl:value-of select="To/@Account"/></SuppliersCodeForBuyer></BuyerReferences>
        <Party><xsl:value-of select="To/@Name"/></Party><Contact><EMail><xsl:value-of select="To/@Email"/></EMail></Contact></Buyer>
      <xsl:for-each select="Line">
        <OrderLine>
          <LineNumber><xsl:value-of select="@No"/></LineNumber>
          <Product><SuppliersProductCode><xsl:value-of select="@ProductCode"/></SuppliersProductCode>
            <BuyersProductCode><xsl:value-of select="@BuyerProductCode"/></BuyersProductCode><Description><xsl:value-of select="@Description"/></Description></Product>
          <Quantity><Amount><xsl:value-of select="@Quantity"/></Amount></Quantity>
          <Price><UnitPrice><xsl:value-of select="@UnitPrice"/></UnitPrice></Price>
          <LineTax><TaxRate Code="{@TaxCode}"/><TaxValue><xsl:value-of select="@Tax"/></TaxValue></LineTax>
          <LineTotal><xsl:value-of select="@Net"/></LineTotal>
        </OrderLine>
      </xsl:for-each>
      <OrderTotal><GoodsValue><xsl:value-of select="Totals/@Net"/></GoodsValue><TaxTotal><xsl:value-of select="Totals/@Tax"/></TaxTotal><GrossPaymentTotal><xsl:value-of select="Totals/@Gross"/></GrossPaymentTotal></OrderTotal>
    </Order>
  </xsl:template>
</xsl:stylesheet>
