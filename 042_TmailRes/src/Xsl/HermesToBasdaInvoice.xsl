<?xml version="1.0" encoding="utf-8"?>
<!-- A Hermes message into a BASDA eBIS-XML Invoice (head, references, date, supplier, buyer, lines,
     totals), the document sent to the trading partner. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>
  <xsl:template match="/Hermes/Message">
    <Invoice>
      <InvoiceHead><Schema><Version>3.09</Version></Schema><DocumentType>Invoice</DocumentType></InvoiceHead>
      <InvoiceReferences><BuyersOrderNumber><xsl:value-of select="@OrderNumber"/></BuyersOrderNumber><SuppliersInvoiceNumber><xsl:value-of select="@Reference"/></SuppliersInvoiceNumber></InvoiceReferences>
      <InvoiceDate><xsl:value-of select="@Date"/></InvoiceDate>
      <Supplier><Party><xsl:value-of select="From/@Name"/></Party><Contact><EMail><xsl:value-of select="From/@Email"/></EMail></Contact></Supplier>
      <Buyer><BuyerReferences><SuppliersCodeForBuyer><xsl:value-of select="To/@Account"/></SuppliersCodeForBuyer></BuyerReferences>
        <Party><xsl:value-of select="To/@Name"/></Party><Contact><EMail><xsl:value-of select="To/@Email"/></EMail></Contact></Buyer>
      <xsl:for-each select="Line">
        <InvoiceLine>
          <LineNumber><xsl:value-of select="@No"/></LineNumber>
          <Product><SuppliersProductCode><xsl:value-of select="@ProductCode"/></SuppliersProductCode>
            <BuyersProductCode><xsl:value-of select="@BuyerProductCode"/></BuyersProductCode><Description><xsl:value-of select="@Description"/></Description></Product>
          <Quantity><Amount><xsl:value-of select="@Quantity"/></Amount></Quantity>
          <Price><UnitPrice><xsl:value-of select="@UnitPrice"/></UnitPrice></Price>
          <LineTax><TaxRate Code="{@TaxCode}"/><TaxValue><xsl:value-of select="@Tax"/></TaxValue></LineTax>
          <LineTotal><xsl:value-of select="@Net"/></LineTotal>
        </InvoiceLine>
      </xsl:for-each>
      <InvoiceTotal><LineValueTotal><xsl:value-of select="Totals/@Net"/></LineValueTotal><TaxTotal><xsl:value-of select="Totals/@Tax"/></TaxTotal><GrossPaymentTotal><xsl:value-of select="Totals/@Gross"/></GrossPaymentTotal></InvoiceTotal>
    </Invoice>
  </xsl:template>
</xsl:stylesheet>
